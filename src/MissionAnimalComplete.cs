/*
 * When a mouse click is released on this object's collider, stamps mainPlayerLimitDate and sets
 * CommonData.missionCompleteEnable.
 */
using UnityEngine;

public class MissionAnimalComplete : MonoBehaviour
{
	public MissionAnimals missionAnimals;
	public MainContents mainContents;


	void Start()
	{

	}

	void Update()
	{

	}

	void OnMouseUp()
	{
		//--完了なのでダイアログボックス表示
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.missionCompleteEnable = true;
	}
}
