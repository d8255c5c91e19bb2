/*
 * Tracks whether the player is near this object through the shared CommonData.missionCrash flag,
 * and refreshes the mission popup when the player enters the trigger.
 */
using UnityEngine;

public class MissionAnimalTrigger : MonoBehaviour
{
	public StagePanels stagePanel;


	void Start()
	{

	}

	void Update()
	{

	}

	void OnTriggerEnter(Collider coll)
	{
		//--プレイヤーがトリガーに侵入したら
		if(coll.gameObject.tag == "PLAYER")
		{
			CommonData.missionCrash = true;
			stagePanel.RefreshMissionPopup();
			stagePanel.DisableButtom();
		}
	}

    void LateUpdate()
    {
        // This is recomputed every frame, so the flag is true only while a PLAYER collider lies
        // within 3 units.
        Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, 3.0f);
        bool crashIs = false;
        foreach (Collider hitCollider in hitColliders)
        {
            if (hitCollider.tag == "PLAYER")
            {
                crashIs = true;
                break;
            }
        }
        CommonData.missionCrash = crashIs;
    }
}
