/*
 * Keeps one mission animal model spawned under this object and shows the marker that matches the
 * mission's state. While no animal exists, LateUpdate calls RefreshMissionAnimal and
 * RefreshMissionAnimalBubble each frame, so an animal appears as soon as CommonData reports a
 * valid mission. MissionPopupPanel calls the same refresh and particle methods after a mission is
 * accepted or completed.
 */
using UnityEngine;

public class MissionAnimals : MonoBehaviour
{
	private GameObject animalObject;

	public GameObject missionAnimalRequest;
	public GameObject missionAnimalComplete;
	public GameObject missionAnimalProgress;

	public GameObject createParticle;
	public GameObject acceptParticle;
	public GameObject completeParticle;

	public StagePanels stagePanel;


	void Start()
	{
		InitCreateParticle();
	}

	void LateUpdate()
	{
		if(animalObject == null)
		{
			RefreshMissionAnimal();
			RefreshMissionAnimalBubble();
		}
	}

	public void InitCreateParticle()
	{
		// Particles are spawned at this object's position, unparented and with no rotation.
		Instantiate(createParticle, this.transform.position, Quaternion.identity);
	}

	public void InitAcceptParticle()
	{
		Instantiate(acceptParticle, this.transform.position, Quaternion.identity);
	}

	public void InitCompleteParticle()
	{
		Instantiate(completeParticle, this.transform.position, Quaternion.identity);
	}

	public void RefreshMissionAnimal()
	{
		int missionAnimalKind = CommonData.GetMissionAnimalKind();

		// The old animal goes first. Nothing is spawned without a mission or with an invalid
		// animal kind, and then LateUpdate keeps retrying.
		if (animalObject != null)
		{
			animalObject.SetActive(false);
			Destroy(animalObject.gameObject);
			animalObject = null;
		}
		if(CommonData.CheckMissionExists() == true && Common.CheckMissionAnimalKind(missionAnimalKind) == true)
		{
            // The animal kind indexes Common.MISSION_ANIMAL_INFO after CheckMissionAnimalKind has
            // passed, and the result is used as a Resources path.
            string path = Common.MISSION_ANIMAL_INFO[missionAnimalKind].GetPrefebs();
            //--プレハブ読込（シーン上のGameManagerとの混同を避ける為にやむなし）
            animalObject = (GameObject)Instantiate(Resources.Load(path));

			// Setting transform.parent keeps the world pose, so position and rotation are set
			// afterwards; the scale grows by 0.5 on each axis, for example from 1 to 1.5.
			animalObject.transform.parent = this.transform;
			animalObject.transform.position = this.transform.position;
			animalObject.transform.localScale += new Vector3(0.5f,0.5f,0.5f);
			animalObject.transform.localEulerAngles = Vector3.zero;
			animalObject.SetActive(true);

			// The popup is refreshed after each spawn so its contents follow the new mission.
			stagePanel.RefreshMissionPopup();
		}
	}

	public void RefreshMissionAnimalBubble()
	{
		bool missionExists = CommonData.CheckMissionExists();
		bool missionClear = CommonData.CheckMissionClear();
		bool missionAllow = CommonData.CheckMissionAllow();

		// Checks run from most to least advanced, so at most one marker is active: complete when
		// the mission exists, is allowed and is cleared; progress when it exists and is allowed;
		// request when it only exists; none otherwise.
		if(missionExists == true && missionAllow == true && missionClear == true)
		{
			missionAnimalRequest.SetActive(false);
			missionAnimalComplete.SetActive(true);
			missionAnimalProgress.SetActive(false);
		}
		else if(missionExists == true && missionAllow == true)
		{
			missionAnimalRequest.SetActive(false);
			missionAnimalComplete.SetActive(false);
			missionAnimalProgress.SetActive(true);
		}
		else if(missionExists == true)
		{
			missionAnimalRequest.SetActive(true);
			missionAnimalComplete.SetActive(false);
			missionAnimalProgress.SetActive(false);
		}
		else
		{
			missionAnimalRequest.SetActive(false);
			missionAnimalComplete.SetActive(false);
			missionAnimalProgress.SetActive(false);
		}
	}
}
