using UnityEngine;

/// <summary>
/// Healing rest point. Every frame it checks for PLAYER colliders within HealRange, stores this
/// spot as the rest position and lights the fire.
/// </summary>
public class CampFire : MonoBehaviour {

	public GameObject fireEffect;					// 캠프파이어
	
	public GameObject HealingEffect;				// 신의 가호 이펙트 파티클
	public bool fireOnAwake;
	
	public float HealRange = 3;						// 치유 range
	public float HealForFrame = 0.1f;				// 프레임마다 회복
	
	private Object InstantiatedEffect;				// 치유이펙트(회복) 오브젝트     
	private AudioSource HealingAudio;				// 캠프파이어 사운드     
	
	
	void Start ()
	{
		HealingAudio = GetComponent<AudioSource>();
		if (fireOnAwake)
			fireEffect.SetActive (true);	
	}
	
	void Update () {
	
	}
	
	void LateUpdate()
	{
		// Each player collider that touches the sphere counts separately, so a player with several
		// colliders runs the body several times per frame.
		Collider[] hitColliders = Physics.OverlapSphere (transform.position, HealRange);
		// "O영역"의 벡터 지점 Physics.OverlapSphere(Vector3 point, 부동 반경)`
		foreach (var hitCollider in hitColliders)
		{   
			if (hitCollider.tag =="PLAYER")  
			{
				// 기력 회복 구문
				if(CommonData.energy < Common.ENERGY_MAX)
				{
					StaticSpawn(hitCollider.gameObject.transform.position);
				}
				
				CommonData.energyRecoveryDate = Time.time;
				CommonData.stageRestPlaceVec = GetComponent<Transform>().position;
				fireEffect.SetActive (true);
			}
		}
	}
	
	
	void StaticSpawn(Vector3 position)
	{		
		// Only one healing effect exists at a time. A new one, and its sound, spawns only after
		// the previous object is destroyed and compares equal to null.
		if (InstantiatedEffect == null) 
		{
			// 캐릭터에 치유 이펙트를 넣는다.
			InstantiatedEffect = Instantiate(HealingEffect, position, HealingEffect.transform.rotation);
			HealingAudio.Play();
		}		
	}
}
