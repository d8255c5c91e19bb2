/*
 * Makes a clickable animal show its details through a CollectCtrl and play short Animator clips.
 * Each clip falls back to the value 1 about one second after it starts.
 */
using UnityEngine;

public class AnimalDetail : MonoBehaviour {
	

	public GameObject			collectObject;

	public int					animalKindNo;

	private CollectCtrl			collectCtrl;

	private Animator	animator;
	private float		animatorTime;

	// Use this for initialization
	void Start () {
		collectCtrl = collectObject.GetComponent<CollectCtrl>();
		animator = this.GetComponent<Animator>();

		this.SetAnimatorStart();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate () {
		// Any value other than 1 set by SetAnimatorStart or SetAnimatorRandom reverts after one
		// second, measured from animatorTime.
		if (animator.GetInteger("animation") != 1 && animatorTime + 1.0f < Time.time) {
			animator.SetInteger("animation", 1);
		}
	}

	public void OnMouseUp()  {
		collectCtrl.ShowAnimalDetailInfoWithKindNo(animalKindNo);

		if (CommonData.GetMissionAnimalKindCnt(animalKindNo) > 0) {
			this.SetAnimatorRandom();
		}
	}

	public void SetAnimatorStart() {
		animator.SetInteger("animation", 2);

		animatorTime = Time.time;
	}

	public void SetAnimatorRandom() {
		// The integer overload of Random.Range excludes its upper bound, so this picks 2, 3 or 4.
		animator.SetInteger("animation", UnityEngine.Random.Range(2, 5));

		animatorTime = Time.time;
	}
}
