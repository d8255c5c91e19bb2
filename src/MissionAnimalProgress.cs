/*
 * When a mouse click is released on this object's collider, stamps mainPlayerLimitDate and sets
 * CommonData.missionProgressEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionAnimalProgress : MonoBehaviour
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
		//--進行中なのでダイアログボックス表示
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.missionProgressEnable = true;
	}
}
