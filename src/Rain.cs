/*
 * Keeps the rain over the camera's XZ position at the character's height, and every 10 s stores a
 * random rain type in CommonData; main and collect stages disable it.
 */
using UnityEngine;

public class Rain : MonoBehaviour {
	
	public Transform trsfCharacter;
	public Transform trsfCamera;
	public Vector3 pos;
	
	private float transLastDate; 					// 다음 비 타입 변환시 마지막으로 변환한 시간
	private float transDuringTime = 10f;			// 다음 비 타입 변환시 텀
	
	void Start () {
		if (CommonData.GetStageCurrentNum() == Common.STAGES.STAGES_MAIN || CommonData.GetStageCurrentNum() == Common.STAGES.STAGES_COLLECT)
		{
			gameObject.SetActive(false);
		}
	}
	
	void Update () {
		UpdatePosition();
		UpdateRainType();
	}
	
	void UpdatePosition()
	{
		pos.x = trsfCamera.position.x;
		pos.y = trsfCharacter.position.y;
		pos.z = trsfCamera.position.z;
		transform.position = pos;
	}
	
	void UpdateRainType()
	{
		if(transLastDate + transDuringTime < Time.time)
		{
			// The integer Random.Range excludes the maximum, so types run from 0 to RAIN_TYPE_MAX
			// − 1.
			CommonData.SetRainType(Random.Range(0, Common.RAIN_TYPE_MAX));
			transLastDate = Time.time;
		}
	}
}
