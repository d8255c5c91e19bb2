/*
 * Fills and shows the mission dialog from CommonData's mission state. RefreshMissionPopup runs at
 * Start and is also called by other scripts. It picks one of three layouts or hides the panel,
 * sets CommonData.unitState to HOLD while the dialog is up and to IDLE otherwise, and then fills
 * the fruit slot. The accept, complete and cancel handlers close the panel; accept and complete
 * first need CommonData to approve the change, and then refresh MissionAnimals and MissionUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionPopupPanel : MonoBehaviour
{
	public GameObject _acceptButton;
	public GameObject _completeButton;
	public Text _titleText;
	public Image _titleImage;
	public Text _titleDesc;
	public Text _rewardPointText;

	public Button[] _fruitButton = new Button[Common.FRUIT_MISSION_KIND_MAX];
	public Text[] _fruitCountText = new Text[Common.FRUIT_MISSION_KIND_MAX];

	public MissionAnimals _missionAnimals;
	public MissionUI _missionUI;

	/// <summary>
	/// Flag meaning the localized strings are loaded.
	/// </summary>
	private bool languageTextsLoaded = false;
	/// <summary>
	/// Six localized lines per dialog state, filled once by LoadLanguageTexts; one is picked at
	/// random on each refresh.
	/// </summary>
	private string[] QuestRequestMessages = null;
	private string[] QuestWaitingMessages = null;
	private string[] QuestCompleteMessages = null;

	public Text RequisiteMaterialsText = null;
	public Text AcceptButtonText       = null;
	public Text CompleteButtonText     = null;
	public Text CancelButtonText = null;


	void Start()
	{
		RefreshMissionPopup();
	}

	void Update()
	{

	}

	private void LoadLanguageTexts()
	{
		if(languageTextsLoaded == false)
		{
			// The flag is raised before loading, so later refreshes never reload the texts or
			// reset the button labels.
			languageTextsLoaded = true;

			QuestRequestMessages = new string[6];
			QuestWaitingMessages = new string[6];
			QuestCompleteMessages = new string[6];
			for(int i = 0; i < 6; i++)
			{
				QuestRequestMessages[i] = CommonData.languageManager.GetTextValue("Quest.HelpMessage" + (i + 1));//--マスターの値を設定するようにしたので+1する
				QuestWaitingMessages[i] = CommonData.languageManager.GetTextValue("Quest.WaitingMessage" + (i + 1));
				QuestCompleteMessages[i] = CommonData.languageManager.GetTextValue("Quest.ThanksMessage" + (i + 1));
			}

			RequisiteMaterialsText.text= CommonData.languageManager.GetTextValue("RequisiteMaterials");
			AcceptButtonText.text      = CommonData.languageManager.GetTextValue("Btn.Accept");
			CompleteButtonText.text    = CommonData.languageManager.GetTextValue("Reward");
			CancelButtonText.text      = CommonData.languageManager.GetTextValue("Btn.Cancel");
		}
	}

	public void RefreshMissionPopup()
	{
		bool missionExists = CommonData.CheckMissionExists();
		bool missionClear = CommonData.CheckMissionClear();
		bool missionAllow = CommonData.CheckMissionAllow();

		string missionAnimalPath = " ";


		LoadLanguageTexts();


		if(missionExists == true && missionAllow == true && missionClear == true)
		{
			CommonData.unitState= Common.STATE_HOLD;
			this.gameObject.SetActive(true);
			_acceptButton.SetActive(false);
			_completeButton.SetActive(true);
			// A cleared mission gets a pressable complete button; the waiting branch below shows
			// the same button disabled.
			_completeButton.GetComponent<Button>().interactable = true;

			_titleText.text = CommonData.languageManager.GetTextValue("Quest") ;
			// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
			// 5.
			_titleDesc.text = QuestCompleteMessages[Random.Range(0, QuestCompleteMessages.Length)];//--終了時のメッセージ

			_titleImage.overrideSprite = Resources.Load<Sprite>(missionAnimalPath);
		}
		else if(missionExists == true && missionAllow == true)
		{
			CommonData.unitState= Common.STATE_HOLD;
			this.gameObject.SetActive(true);
			_acceptButton.SetActive(false);
			_completeButton.SetActive(true);
			_completeButton.GetComponent<Button>().interactable = false;

			_titleText.text = CommonData.languageManager.GetTextValue("Quest") ;
			_titleDesc.text = QuestWaitingMessages[Random.Range(0,QuestWaitingMessages.Length)];//--待ち時のメッセージ

			_titleImage.overrideSprite = Resources.Load<Sprite>(missionAnimalPath);
		}
		else if(missionExists == true)
		{
			CommonData.unitState= Common.STATE_HOLD;
			this.gameObject.SetActive(true);
			_acceptButton.SetActive(true);
			_completeButton.SetActive(false);
			_titleText.text = CommonData.languageManager.GetTextValue("Quest") ;
			_titleDesc.text = QuestRequestMessages[Random.Range(0, QuestRequestMessages.Length)];//--依頼時のメッセージ

			_titleImage.overrideSprite = Resources.Load<Sprite>(missionAnimalPath);
		}
		else
		{
			// Without a mission the panel hides itself and sets the unit back to idle; the fruit
			// slot below is still filled.
			CommonData.unitState= Common.STATE_IDLE;
			this.gameObject.SetActive(false);
		}



		Common.FRUITS missionFruit = CommonData.GetMissionFruitKind();
		int missionFruitCnt = CommonData.GetMissionFruitCnt();
		int fruitCount = CommonData.GetFruitCount(missionFruit);

		// Slot 0 is filled only for a valid fruit kind. It shows held over required, so holding 3
		// of 5 gives "3 / 5", and the reward text shows the required count.
		if(Common.CheckFruitKind(missionFruit) == true)
		{
			_fruitButton[0].GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(missionFruit));
			_fruitCountText[0].text = fruitCount.ToString() + " / " + missionFruitCnt.ToString();

			_rewardPointText.text = missionFruitCnt.ToString();
		}


		// Every slot is hidden and then slot 0 is shown again, so one fruit slot is visible; both
		// arrays need FRUIT_MISSION_KIND_MAX assigned entries or this loop throws.
		for(int i = 0; i < Common.FRUIT_MISSION_KIND_MAX; i++)
		{
			_fruitButton[i].gameObject.SetActive(false);
			_fruitCountText[i].gameObject.SetActive(false);
		}
		_fruitButton[0].gameObject.SetActive(true);
		_fruitCountText[0].gameObject.SetActive(true);
	}

	public void OnGetMissionAccept()
	{
		// Nothing changes unless CommonData.AllowMission returns true; after that the bubble is
		// recomputed from the new state.
		if(CommonData.AllowMission() == true)
		{
			CommonData.unitState = Common.STATE_IDLE;
			this.gameObject.SetActive(false);

			_missionAnimals.RefreshMissionAnimalBubble();
			_missionAnimals.InitAcceptParticle();

			_missionUI.RefreshMission();
			_missionUI.RefreshFruitKind();
		}
	}

	public void OnCompleteMissionComplete()
	{
		if(CommonData.ClearMission() == true)
		{
			CommonData.unitState = Common.STATE_IDLE;
			this.gameObject.SetActive(false);

			// RefreshMissionAnimal destroys the current animal and spawns another only if
			// CommonData still reports a mission.
			_missionAnimals.RefreshMissionAnimal();
			_missionAnimals.RefreshMissionAnimalBubble();
			_missionAnimals.InitCompleteParticle();

			_missionUI.RefreshMission();
			_missionUI.RefreshFruitKind();
		}
	}

	public void OnMissionCancel()
	{
		// Cancel needs no approval and leaves the mission state untouched.
		CommonData.unitState = Common.STATE_IDLE;
		this.gameObject.SetActive(false);
	}

}
