/*
 * Runs the friend-collection screen. It shows the five friend models of one stage at a time, dims
 * those with no collect count, and lets the player cycle stages, open an animal's details or leave
 * to the Loading scene. LateUpdate moves the camera toward targetTrsf, which ZoomOutCamera points
 * at a default spot and ZoomInCameraWithAnimalPositionNo points at a friend model. Clicking an
 * AnimalDetail calls ShowAnimalDetailInfoWithKindNo, and the Back button returns to the general
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using SmartLocalization;

public class CollectCtrl : MonoBehaviour {

	public Camera		mainCamera;
	public Transform	defaultCameraTrsf;
	
	private Transform	targetTrsf;

	public float	forward;
	public float	dist		= 5f;
	public float	height		= 3f;
	public float	dampTrace	= 3f;

	public GameObject[]	friendObjects;
	public SkinnedMeshRenderer[]	friendSkinnedMeshRenderers;

	public AudioSource		bgmAudioSource;
	public AudioClip[]		bgmAudioClips;
	/// <summary>
	/// This is the stage whose friends are shown. Its integer value selects both the group of five
	/// models and the music clip.
	/// </summary>
	private Common.STAGES	currentStages;	

	public GameObject	collectionGeneralPanel;
	public Text			titleText;
	public Text			closeBtnText;

	public GameObject	collectionDetailPanel;
	public Text			npcNameText;
	public Text			npcRequiredPointTitleText;
	public Text			npcRequiredPointText;
	public Text			npcAppearanceRatioTitleText;
	public Text			npcAppearanceRatioText;
	public Text			npcRequiredFruitTitleText;
	public	Image		npcRequiredFruitImage;
	public Text			npcRequiredFruitCountText;
	public Text			npcRescuedCountTitleText;
	public Text			npcRescuedCountText;
	public Text			backBtnText;

	// Use this for initialization
	void Start() {
		ShowFriendsInStage(currentStages);
		ZoomOutCamera();
		ShowGeneralPanel();
		titleText.text = 	CommonData.languageManager.GetTextValue("Stage.Melloween")
							+ " " + CommonData.languageManager.GetTextValue("Npc.Friends");
		closeBtnText.text = CommonData.languageManager.GetTextValue("Btn.Close");
		backBtnText.text = CommonData.languageManager.GetTextValue("Btn.Back");
		npcRequiredPointTitleText.text = CommonData.languageManager.GetTextValue("Npc.RequiredPoint");
		npcAppearanceRatioTitleText.text = CommonData.languageManager.GetTextValue("Npc.AppearanceRatio");
		npcRequiredFruitTitleText.text = CommonData.languageManager.GetTextValue("Npc.RequiredFruit");
		npcRescuedCountTitleText.text = CommonData.languageManager.GetTextValue("Npc.RescuedCount");

		// This replaces the clip that ShowFriendsInStage just chose from the stage index with the
		// first clip.
		bgmAudioSource.clip = bgmAudioClips[0];
		bgmAudioSource.Play();
	}
	
	// Update is called once per frame
	void Update() {
	}

	void LateUpdate() {
		// The camera aims for dist behind and height above the target. It approaches by a Lerp
		// factor of Time.deltaTime times dampTrace, clamped to 1.
		mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, targetTrsf.position - targetTrsf.forward * dist + Vector3.up * height, Time.deltaTime *dampTrace);
		mainCamera.transform.LookAt(targetTrsf.position + Vector3.forward * forward);
	}

	void ZoomOutCamera() {
		// A damp of 100 makes the camera reach the overview spot almost at once.
		dist		= 0.5f;
		forward		= 0f;
		height		= 0.01f;
		dampTrace	= 100f;

		targetTrsf = defaultCameraTrsf;
	}

	void ZoomInCameraWithAnimalPositionNo(int positionNo) {
		// A negative dist puts the camera 2.5 units in front of the friend and 1.5 up, facing it,
		// and it eases there at damp 3.
		dist		= -2.5f;
		forward		= 0;
		height		= 1.5f;
		dampTrace	= 3f;

		targetTrsf = friendObjects[positionNo].transform;
	}

	void HideAllFriends() {
		for(int i = 0; i < friendObjects.Length; i++) {
			friendObjects[i].SetActive(false);
		}
	}

	void ShowFriendsInStage(Common.STAGES stage) {
		this.HideAllFriends();

		int index = (int)stage;
		bgmAudioSource.clip = bgmAudioClips[index];
		bgmAudioSource.Play();

		// Friends are stored five per stage in stage order, so stage index 2 shows entries 10 to
		// 14. Both arrays need at least index*5+5 entries.
		for(int i = index * 5; i < index * 5 + 5; i++) {
			friendObjects[i].SetActive(true);
			// A collect count below 1 darkens the model to near black, and any other count
			// restores white.
			if (CommonData.saveData.animalCollect[i] < 1) {
				friendSkinnedMeshRenderers[i].material.color = new Color(0.1f, 0.1f, 0.1f);			
			} else {
				friendSkinnedMeshRenderers[i].material.color = new Color(1f, 1f, 1f);	
			}
		}
	}

	void ShowGeneralPanel() {
		collectionGeneralPanel.SetActive(true);
		collectionDetailPanel.SetActive(false);
	}

	void ShowDetailPanel() {
		collectionGeneralPanel.SetActive(false);
		collectionDetailPanel.SetActive(true);
	}

	public void OnPreviousFriends() {
		string title = string.Empty;
		// Steps back one stage around a ring of six stages, wrapping from Melloween to
		// DesertValley. title holds the localization key for the new stage.
		switch (currentStages) {
			case Common.STAGES.STAGES_MELLOWEEN:
				currentStages = Common.STAGES.STAGES_DESERTVALLEY;
				title = "Stage.DesertValley";
				break;
			case Common.STAGES.STAGES_WOODIA:
				currentStages = Common.STAGES.STAGES_MELLOWEEN;
				title = "Stage.Melloween";
				break;
			case Common.STAGES.STAGES_BAMBABA:
				currentStages = Common.STAGES.STAGES_WOODIA;
				title = "Stage.Woodia";
				break;
			case Common.STAGES.STAGES_WIZROCK:
				currentStages = Common.STAGES.STAGES_BAMBABA;
				title = "Stage.Bambaba";
				break;
			case Common.STAGES.STAGES_GRAVEYAR:
				currentStages = Common.STAGES.STAGES_WIZROCK;
				title = "Stage.Wizrock";
				break;
			case Common.STAGES.STAGES_DESERTVALLEY:
				currentStages = Common.STAGES.STAGES_GRAVEYAR;
				title = "Stage.Graveyard";
				break;
			default:
				break;
		}

		titleText.text = 	CommonData.languageManager.GetTextValue(title)
				+ " " + CommonData.languageManager.GetTextValue("Npc.Friends");
							
		this.ShowFriendsInStage(currentStages);
	}

	public void OnNextFriends() {
		string title = string.Empty;
		// The forward order of the ring is Melloween, Woodia, Bambaba, Wizrock, Graveyar,
		// DesertValley, then back to Melloween.
		switch (currentStages) {
			case Common.STAGES.STAGES_MELLOWEEN:
				currentStages = Common.STAGES.STAGES_WOODIA;
				title = "Stage.Woodia";
				break;
			case Common.STAGES.STAGES_WOODIA:
				currentStages = Common.STAGES.STAGES_BAMBABA;
				title = "Stage.Bambaba";
				break;
			case Common.STAGES.STAGES_BAMBABA:
				currentStages = Common.STAGES.STAGES_WIZROCK;
				title = "Stage.Wizrock";
				break;
			case Common.STAGES.STAGES_WIZROCK:
				currentStages = Common.STAGES.STAGES_GRAVEYAR;
				title = "Stage.Graveyard";
				break;
			case Common.STAGES.STAGES_GRAVEYAR:
				currentStages = Common.STAGES.STAGES_DESERTVALLEY;
				title = "Stage.DesertValley";
				break;
			case Common.STAGES.STAGES_DESERTVALLEY:
				currentStages = Common.STAGES.STAGES_MELLOWEEN;
				title = "Stage.Melloween";
				break;
			default:
				break;
		}
		
		titleText.text = 	CommonData.languageManager.GetTextValue(title)
							+ " " + CommonData.languageManager.GetTextValue("Npc.Friends");
							
		this.ShowFriendsInStage(currentStages);
	}
	
	public void OnCloseBtnClick() {
		CommonData.SetStageCurrent(Common.STAGES.STAGES_MAIN);
					
		SceneManager.LoadScene("Loading");
	}

	public void OnBackBtnClick() {
		ZoomOutCamera();
		ShowGeneralPanel();
	}

	public void ShowAnimalDetailInfoWithKindNo(int animalKindNo) {
		// Every field is read from the same MISSION_ANIMAL_INFO entry, so animalKindNo must be a
		// valid index both there and in saveData.animalCollect.
		string animalName = Common.MISSION_ANIMAL_INFO[animalKindNo].GetName();
		
		npcNameText.text = CommonData.languageManager.GetTextValue(animalName);
		npcRequiredPointText.text 			= Common.MISSION_ANIMAL_INFO[animalKindNo].GetAppearStar().ToString();
		npcAppearanceRatioText.text			= Common.MISSION_ANIMAL_INFO[animalKindNo].GetAppearPer().ToString() + "%";

		// The fruit sprite is loaded from Resources using the path CommonData builds for the
		// entry's fruit.
		npcRequiredFruitImage.overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.MISSION_ANIMAL_INFO[animalKindNo].GetFruit()));
		npcRequiredFruitCountText.text		= Common.MISSION_ANIMAL_INFO[animalKindNo].GetFruitCnt().ToString();

		npcRescuedCountText.text			= CommonData.saveData.animalCollect[animalKindNo].ToString();

		// The kind number modulo 5 becomes the friendObjects index the camera zooms to, so kind 12
		// targets entry 2.
		this.ZoomInCameraWithAnimalPositionNo(animalKindNo % 5);
		this.ShowDetailPanel();
	}
}
