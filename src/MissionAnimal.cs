/*
 * Clicking this object stamps mainPlayerLimitDate and raises the shared missionRequestEnable flag.
 */
using UnityEngine;

public class MissionAnimal : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}

	void OnMouseUp()
	{
		//--リクエストなのでダイアログボックス表示
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.missionRequestEnable = true;
	}
}
