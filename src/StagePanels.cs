/*
 * Runs the stage's on-screen UI. Start fills every label with localized text, and afterwards the
 * screen alternates between the HUD (gauges plus home-menu and mission buttons) and one modal
 * panel at a time: go-home menu, continue after death, mission dialog, next-stage portal prompt,
 * battle speech and rhythm battle. Most handlers stamp CommonData.mainPlayerLimitDate with
 * Time.time, hide the HUD and every panel, show what they need and toggle the camera blur. They
 * then end with RefreshCommonDataPopupPanel so the shared popupPanel flag follows the open panels.
 * Update polls CommonData each frame to fade out at stage end or offer a continue after a death.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class StagePanels : MonoBehaviour
{
    public GameObject stageGauges;
    public GameObject endUIMenuButton;
    public GameObject missionButton;
    public Text missionBtnText;
    public Text homeBtnText;
    public Text endUIText;
    public GameObject endUIBlackpanel;
    public GameObject endUIMenuPanel;
    public Text endUIMenuTitleText;
    public Text endUIMenuEndButtonText;
    public Text endUIMenuCancelButtonText;
    public GameObject endUIContinuePanel;
    public Text endUIContinueTitleText;
    public Text endUIContinueYesButtonText;
    public Text endUIContinueNoButtonText;
    /// <summary>
    /// Opacity of the end-of-stage black overlay, kept in 0..1. UpdateEnd raises it and loads the
    /// main stage scene once it reaches 1, and OnContinueYes resets it to 0.
    /// </summary>
    float blackPanelAlpha;
    public GameObject missionPanel;
    public GameObject acceptButton;
    public GameObject completeButton;
    public GameObject cancelButton;
    public GameObject comeButton;
    public Text titleText;
    public Image titleImage;
    public Text titleDesc;
    public Text MaterialText;
    public Button MaterialButton;
    public Text MaterialCountText;
    public Text AcceptButtonText;
    public Text CancelButtonText;
    public Text ComeButtonText;
    public Text CompleteButtonText;
    public Text CompletePointText;
    /// <summary>
    /// Six localized lines each, filled in Start. The request and waiting sets read the same help
    /// keys, so they hold identical text.
    /// </summary>
    string[] QuestRequestMessages = new string[6];
    string[] QuestWaitingMessages = new string[6];
    string[] QuestCompleteMessages = new string[6];
    public GameObject missionCompletePanel;
    public Text missionCompletePanelTitleText;
    public Text missionCompletePanelButtonText;
    public GameObject GoNextStagePanel;
    public Text GoNextStageTitle;
    public Text GoNextStageYesBtnText;
    public Text GoNextStageNoBtnText;
    /// <summary>
    /// Stage offered by the portal prompt. OnNextStage picks the prompt title by whether
    /// Common.CheckStageKind accepts it, and OnNextStageOK makes it the current stage.
    /// </summary>
    public Common.STAGES nextStage;
    BattleManager battleManager;
    public GameObject battlePanel;
    /// <summary>
    /// Indexed by rhythm slot, with a default size of Common.BATTLE_RHYTHM_CIRCLE_MAX. battleButton
    /// holds the tappable markers, battleButtonImage their icons, and battleCircleImage the fixed
    /// circles the markers are anchored onto.
    /// </summary>
    public Image[] battleButton = new Image[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    public Image[] battleButtonImage = new Image[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    public Image[] battleCircleImage = new Image[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    public Button battleEndButton;
    public Button battleEndGiveupButton;
    public Button battleEndCancelButton;
    public Text battleEndGiveupButtonText;
    public Text battleEndCancelButtonText;
    public GameObject battleSpeechPanel;
    public Text battleMessage;
    public Button battleSpeechAcceptButton;
    public Button battleSpeechWinButton;
    public Button battleSpeechLoseButton;
    public Text battleSpeechText;
    public Text battleSpeechAcceptText;
    public Text battleSpeechWinText;
    public Text battleSpeechLoseText;
    public MissionAnimals missionAnimals;
    public MissionUI missionUI;
    public Camera characterCamera;
    public Transform characterPlayer;
    public Transform animalTrsf;
    public Transform portalTrsf;
    public GameObject boxEvent;
    public GameObject holdTrapEvent;
    AudioSource menuAudioSource;
    /// <summary>
    /// Blur on the character camera. It is on while a modal panel or the end fade covers the stage
    /// and off when play resumes.
    /// </summary>
    BlurOptimized mainBlurEffect;
    void Start()
    {
        // Later handlers toggle this directly, so the character camera must carry a BlurOptimized
        // component.
        mainBlurEffect = characterCamera.GetComponent<BlurOptimized>();
        missionBtnText.text = CommonData.languageManager.GetTextValue("Quest");
        homeBtnText.text = CommonData.languageManager.GetTextValue("Btn.GoBackHome");
        endUIText.text = CommonData.languageManager.GetTextValue("GoHomeAndRest");
        endUIMenuTitleText.text = CommonData.languageManager.GetTextValue("Msg.GoBackHome");
        endUIMenuEndButtonText.text = CommonData.languageManager.GetTextValue("Btn.GoBackHome");
        endUIMenuCancelButtonText.text = CommonData.languageManager.GetTextValue("Btn.Cancel");
        endUIContinueTitleText.text = CommonData.languageManager.GetTextValue("Msg.BackToPreviousCheckpoint");
        endUIContinueYesButtonText.text = CommonData.languageManager.GetTextValue("Btn.Continue");
        endUIContinueNoButtonText.text = CommonData.languageManager.GetTextValue("Btn.GoBackHome");
        // Keys are built from a prefix plus 1 to 6. For example, index 0 reads
        // "Quest.HelpMessage1" and "Quest.ThanksMessage1".
        for (int index = 0; index < 6; ++index)
        {
            QuestRequestMessages[index] = CommonData.languageManager.GetTextValue("Quest.HelpMessage"+(index+1).ToString());
            QuestWaitingMessages[index] = CommonData.languageManager.GetTextValue("Quest.HelpMessage"+(index+1).ToString());
            QuestCompleteMessages[index] = CommonData.languageManager.GetTextValue("Quest.ThanksMessage"+(index+1).ToString());
        }
        MaterialText.text = CommonData.languageManager.GetTextValue("RequisiteMaterials");
        AcceptButtonText.text  = CommonData.languageManager.GetTextValue("Btn.Accept");
        ComeButtonText.text = CommonData.languageManager.GetTextValue("Btn.OK");
        CompleteButtonText.text = CommonData.languageManager.GetTextValue("Reward");
        CancelButtonText.text  = CommonData.languageManager.GetTextValue("Btn.OK");
        missionCompletePanelTitleText.text = CommonData.languageManager.GetTextValue("Msg.PotalToNextStage");
        missionCompletePanelButtonText.text = CommonData.languageManager.GetTextValue("Btn.OK");
        GoNextStageTitle.text = CommonData.languageManager.GetTextValue("Msg.GoNextStage");
        GoNextStageYesBtnText.text = CommonData.languageManager.GetTextValue("Btn.OK");
        GoNextStageNoBtnText.text = CommonData.languageManager.GetTextValue("Btn.Cancel");
        // GameObject.Find returns null when no object has this name, so a scene without an object
        // named BattleManager throws here.
        battleManager = GameObject.Find("BattleManager").GetComponent<BattleManager>();
        battleEndGiveupButtonText.text = CommonData.languageManager.GetTextValue("Battle.GiveUp");
        battleEndCancelButtonText.text = CommonData.languageManager.GetTextValue("Btn.Cancel");
        // Random.Range with int arguments excludes its upper bound, so this picks one of
        // StartSpeech01 to StartSpeech03.
        battleSpeechText.text = CommonData.languageManager.GetTextValue("Battle.StartSpeech0"+Random.Range(1,4).ToString());
        battleSpeechAcceptText.text = CommonData.languageManager.GetTextValue("Btn.OK");
        battleSpeechWinText.text = CommonData.languageManager.GetTextValue("Battle.YouWin");
        battleSpeechLoseText.text = CommonData.languageManager.GetTextValue("Battle.YouLose");
        menuAudioSource = GetComponent<AudioSource>();
        // The order matters. The HUD is hidden first, then RefreshMissionPopup may open the
        // mission or portal panel, RecoveryStageMenu keeps intro-stage buttons hidden, and
        // popupPanel is recomputed only after all of that.
        DisableButtom();
        RefreshMissionPopup();
        RecoveryStageMenu();
        RefreshCommonDataPopupPanel();
    }
    void Update()
    {
        UpdateEnd();
        BattlePanelRecovery();
        // The Android back key opens the go-home menu only while the menu button is visible, which
        // excludes the intro stage and any open panel. GetKey stays true while the key is held,
        // but OnMenu hides the button, so it runs only once per press.
        if(Common.FLATFORM_NUM == Common.FLATFORMKIND.FLATFORMKIND_ANDROID) if(Input.GetKey(KeyCode.Escape)) if(endUIMenuButton.activeSelf) OnMenu();
    }
    /// <summary>
    /// On the intro stage this re-hides the home-menu and mission buttons. On other stages it
    /// changes nothing.
    /// </summary>
    public void RecoveryStageMenu()
    {
        if(CommonData.GetStageCurrentNum() == Common.STAGES.STAGES_INTRO)
        {
            endUIMenuButton.SetActive(false);
            missionButton.SetActive(false);
        }
    }
    /// <summary>
    /// Copies IsPanel into the shared CommonData.popupPanel flag. Most handlers here finish with it
    /// so other scripts see the current modal state.
    /// </summary>
    public void RefreshCommonDataPopupPanel()
    {
        if(IsPanel()) CommonData.popupPanel = true;
        else CommonData.popupPanel = false;
    }
    /// <summary>
    /// True while any of these eight panels is active. missionCompletePanel is not checked, so with
    /// only that panel open the result is false.
    /// </summary>
    public bool IsPanel()
    {
        if(endUIMenuPanel.activeSelf || endUIContinuePanel.activeSelf || missionPanel.activeSelf || GoNextStagePanel.activeSelf || boxEvent.activeSelf || holdTrapEvent.activeSelf || battlePanel.activeSelf || battleSpeechPanel.activeSelf) return true;
        else return false;
    }
    /// <summary>
    /// Closes all nine modal panels, including missionCompletePanel and the box and hold-trap event
    /// objects. The black overlay is left alone.
    /// </summary>
    public void DisablePanel()
    {
        endUIMenuPanel.SetActive(false);
        endUIContinuePanel.SetActive(false);
        missionPanel.SetActive(false);
        missionCompletePanel.SetActive(false);
        GoNextStagePanel.SetActive(false);
        boxEvent.SetActive(false);
        holdTrapEvent.SetActive(false);
        battlePanel.SetActive(false);
        battleSpeechPanel.SetActive(false);
    }
    /// <summary>
    /// Shows the HUD. The gauges always appear, while the home-menu and mission buttons appear only
    /// outside the intro stage.
    /// </summary>
    public void EnableButtom()
    {
        if(CommonData.GetStageCurrentNum() == Common.STAGES.STAGES_INTRO)
        {
            stageGauges.SetActive(true);
            endUIMenuButton.SetActive(false);
            missionButton.SetActive(false);
        }
        else
        {
            stageGauges.SetActive(true);
            endUIMenuButton.SetActive(true);
            missionButton.SetActive(true);
        }
    }
    /// <summary>
    /// Hides the gauges and both HUD buttons on every stage.
    /// </summary>
    public void DisableButtom()
    {
        stageGauges.SetActive(false);
        endUIMenuButton.SetActive(false);
        missionButton.SetActive(false);
    }
    /// <summary>
    /// Called each frame from Update. Once stageEnd is set, the overlay alpha rises by
    /// 0.2*deltaTime per frame; at 60 fps that is about 0.0033 a frame, so about 300 frames to
    /// reach 1. A death without a stage end opens the continue panel, or on the intro stage tries
    /// to continue at once.
    /// </summary>
    public void UpdateEnd()
    {
        // This is checked before stageEnd, so the scene loads on the frame after the fade reaches
        // full black.
        if(blackPanelAlpha >= 1.0f)
        {
            CommonData.SetStageCurrent(Common.STAGES.STAGES_MAIN);
            SceneManager.LoadScene(Common.GetStageKindName(Common.STAGES.STAGES_MAIN));
        }
        else if(CommonData.stageEnd)
        {
            blackPanelAlpha = Common.safeDataFloatInc(blackPanelAlpha, 0.0f, 1.0f, 0.2f*Time.deltaTime);
            endUIBlackpanel.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, blackPanelAlpha);
            // The HUD and panels are hidden again on every frame of the fade, so nothing opened
            // during the fade stays visible.
            DisableButtom();
            DisablePanel();
            endUIBlackpanel.SetActive(true);
            mainBlurEffect.enabled = true;
        }
        else if(!CommonData.stageEnd && CommonData.stageDie)
        {
            if(CommonData.GetStageCurrentNum() == Common.STAGES.STAGES_INTRO) OnContinueYes();
            else
            {
                // Clears the unit's position target before showing the continue prompt.
                CommonData.unitPositionIs = false;
                CommonData.unitPositionTrsf = null;
                DisableButtom();
                DisablePanel();
                endUIContinuePanel.SetActive(true);
                mainBlurEffect.enabled = true;
                RefreshCommonDataPopupPanel();
            }
        }
    }
    /// <summary>
    /// Opens the go-home menu over a blurred view.
    /// </summary>
    public void OnMenu()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        DisableButtom();
        DisablePanel();
        endUIMenuPanel.SetActive(true);
        mainBlurEffect.enabled = true;
        RecoveryStageMenu();
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Saves, then sets stageEnd so the following UpdateEnd calls fade to black and load the main
    /// stage scene. The blur stays on through the fade.
    /// </summary>
    public void OnMenuQuit()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.WriteSaveFile();
        CommonData.stageEnd = true;
        DisableButtom();
        DisablePanel();
        mainBlurEffect.enabled = true;
        RecoveryStageMenu();
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Closes the menu and restores the HUD and an unblurred view.
    /// </summary>
    public void OnMenuCancel()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        EnableButtom();
        DisablePanel();
        mainBlurEffect.enabled = false;
        RecoveryStageMenu();
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Revives only when CommonData.CheckUseHeart succeeds. Otherwise the continue panel stays open
    /// and only the HUD and popup flags are refreshed.
    /// </summary>
    public void OnContinueYes()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        if(CommonData.CheckUseHeart())
        {
            EnableButtom();
            DisablePanel();
            mainBlurEffect.enabled = false;
            blackPanelAlpha = 0.0f;
            // The camera is placed 10 units and the player 1 unit above the rest point, both
            // offset by 1 on x and z. For example, a rest point of (5,0,5) puts the player at
            // (6,1,6) and the camera at (6,10,6).
            characterCamera.transform.position = CommonData.stageRestPlaceVec + new Vector3(1.0f, 10.0f, 1.0f);
            characterPlayer.position = CommonData.stageRestPlaceVec + new Vector3(1.0f, 1.0f, 1.0f);
            // Zeroing both velocities stops motion from before the teleport from carrying over.
            characterPlayer.GetComponent<Rigidbody>().velocity = Vector3.zero;
            characterPlayer.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            CommonData.ContinueStage();
        }
        RecoveryStageMenu();
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Same exit path as OnMenuQuit, taken from the continue prompt after a death.
    /// </summary>
    public void OnContinueNo()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.WriteSaveFile();
        CommonData.stageEnd = true;
        DisableButtom();
        DisablePanel();
        mainBlurEffect.enabled = true;
        RecoveryStageMenu();
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Picks the mission dialog from four CommonData flags, testing the most advanced state first.
    /// Exists, allowed, cleared and crash shows the reward button. Exists, allowed and cleared
    /// shows the OK button. Exists and allowed shows the waiting OK button. Exists alone shows
    /// Accept. No mission opens the portal panel. Each non-intro branch also sets the unit state
    /// and points CommonData at a position target.
    /// </summary>
    public void RefreshMissionPopup()
    {
        bool IsExists = CommonData.CheckMissionExists();
        bool IsClear = CommonData.CheckMissionClear();
        bool IsAllow = CommonData.CheckMissionAllow();
        bool IsCrash = CommonData.CheckMissionCrash();
        int animalNum = CommonData.GetMissionAnimalKind();
        string missionAnimalPath = string.Empty;
        if(Common.CheckMissionAnimalKind(animalNum)) { }
        // On the intro stage only the gauges are shown and no dialog opens.
        if(CommonData.GetStageCurrentNum() == Common.STAGES.STAGES_INTRO)
        {
            DisableButtom();
            DisablePanel();
            stageGauges.SetActive(true);
        }
        else if(IsExists && IsAllow && IsClear && IsCrash)
        {
            // While a mission dialog is open, the unit is set to STATE_HOLD and its position
            // target is the mission animal.
            CommonData.unitState = Common.STATE_HOLD;
            CommonData.unitPositionIs = true;
            CommonData.unitPositionTrsf = animalTrsf;
            DisableButtom();
            DisablePanel();
            missionPanel.SetActive(true);
            acceptButton.SetActive(false);
            completeButton.SetActive(true);
            cancelButton.SetActive(false);
            comeButton.SetActive(false);
            titleText.text = CommonData.languageManager.GetTextValue("Quest");
            // Both cleared branches show a thanks line; the waiting and request branches draw from
            // the help lines.
            titleDesc.text = QuestCompleteMessages[Random.Range(0,QuestCompleteMessages.Length)];
            titleImage.overrideSprite = Resources.Load<Sprite>(missionAnimalPath);
        }
        else if(IsExists && IsAllow && IsClear)
        {
            CommonData.unitState = Common.STATE_HOLD;
            CommonData.unitPositionIs = true;
            CommonData.unitPositionTrsf = animalTrsf;
            DisableButtom();
            DisablePanel();
            missionPanel.SetActive(true);
            acceptButton.SetActive(false);
            completeButton.SetActive(false);
            cancelButton.SetActive(false);
            comeButton.SetActive(true);
            titleText.text = CommonData.languageManager.GetTextValue("Quest");
            titleDesc.text = QuestCompleteMessages[Random.Range(0,QuestCompleteMessages.Length)];
            titleImage.overrideSprite = Resources.Load<Sprite>(missionAnimalPath);
        }
        else if(IsExists && IsAllow)
        {
            CommonData.unitState = Common.STATE_HOLD;
            CommonData.unitPositionIs = true;
            CommonData.unitPositionTrsf = animalTrsf;
            DisableButtom();
            DisablePanel();
            missionPanel.SetActive(true);
            acceptButton.SetActive(false);
            completeButton.SetActive(false);
            cancelButton.SetActive(true);
            comeButton.SetActive(false);
            titleText.text = CommonData.languageManager.GetTextValue("Quest");
            titleDesc.text = QuestWaitingMessages[Random.Range(0,QuestWaitingMessages.Length)];
            titleImage.overrideSprite = Resources.Load<Sprite>(missionAnimalPath);
        }
        else if(IsExists)
        {
            CommonData.unitState = Common.STATE_HOLD;
            CommonData.unitPositionIs = true;
            CommonData.unitPositionTrsf = animalTrsf;
            DisableButtom();
            DisablePanel();
            missionPanel.SetActive(true);
            acceptButton.SetActive(true);
            completeButton.SetActive(false);
            cancelButton.SetActive(false);
            comeButton.SetActive(false);
            titleText.text = CommonData.languageManager.GetTextValue("Quest");
            titleDesc.text = QuestRequestMessages[Random.Range(0,QuestRequestMessages.Length)];
            titleImage.overrideSprite = Resources.Load<Sprite>(missionAnimalPath);
        }
        else
        {
            // With no mission, the unit goes idle and its target becomes the portal, and the panel
            // leading to the next stage opens.
            CommonData.unitState = Common.STATE_IDLE;
            CommonData.unitPositionIs = true;
            CommonData.unitPositionTrsf = portalTrsf;
            DisableButtom();
            DisablePanel();
            missionCompletePanel.SetActive(true);
        }
        // The material row is filled in every branch, the intro included, but only when the
        // mission names a fruit. For example, holding 3 of 10 required fruits reads "3 / 10", and
        // the reward shows 10.
        Common.FRUITS fruitNum = CommonData.GetMissionFruitKind();
        int missionPoint = CommonData.GetMissionFruitCnt();
        if(fruitNum != Common.FRUITS.NONE)
        {
            MaterialButton.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(fruitNum));
            MaterialCountText.text = CommonData.GetFruitCount(fruitNum).ToString() + " / " + missionPoint.ToString();
            CompletePointText.text = missionPoint.ToString();
        }
    }
    /// <summary>
    /// Reopens whichever dialog matches the current mission state.
    /// </summary>
    public void OnMission()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        RefreshMissionPopup();
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Only a successful CommonData.AllowMission closes the dialog and refreshes the animal bubble,
    /// the accept particles and the mission HUD; otherwise the dialog stays open. Each
    /// missionAnimals or missionUI call is skipped when its reference is unset.
    /// </summary>
    public void OnMissionAccept()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        if(CommonData.AllowMission())
        {
            CommonData.unitState = Common.STATE_IDLE;
            CommonData.unitPositionIs = false;
            EnableButtom();
            DisablePanel();
            if(missionAnimals != null)missionAnimals.RefreshMissionAnimalBubble();
            if(missionAnimals != null)missionAnimals.InitAcceptParticle();
            if(missionUI != null)missionUI.RefreshMission();
            if(missionUI != null)missionUI.RefreshFruitKind();
            mainBlurEffect.enabled = false;
        }
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// On a successful ClearMission, RefreshMissionPopup runs again right after the panels close
    /// and can reopen one at once, for example the portal panel when no mission remains. The blur
    /// is switched off afterwards even if that panel is open.
    /// </summary>
    public void OnMissionComplete()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        if(CommonData.ClearMission())
        {
            CommonData.unitState = Common.STATE_IDLE;
            CommonData.unitPositionIs = false;
            EnableButtom();
            DisablePanel();
            RefreshMissionPopup();
            if(missionAnimals != null)missionAnimals.RefreshMissionAnimal();
            if(missionAnimals != null)missionAnimals.RefreshMissionAnimalBubble();
            if(missionAnimals != null)missionAnimals.InitCompleteParticle();
            if(missionUI != null)missionUI.RefreshMission();
            if(missionUI != null)missionUI.RefreshFruitKind();
            mainBlurEffect.enabled = false;
        }
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Closes the dialog without changing mission state and still refreshes the mission HUD.
    /// </summary>
    public void OnMissionCancel()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.unitState = Common.STATE_IDLE;
        CommonData.unitPositionIs = false;
        EnableButtom();
        DisablePanel();
        if(missionUI != null)missionUI.RefreshMission();
        if(missionUI != null)missionUI.RefreshFruitKind();
        mainBlurEffect.enabled = false;
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Opens the portal prompt. Its title switches to the stage-end message when
    /// Common.CheckStageKind rejects nextStage.
    /// </summary>
    public void OnNextStage()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        DisableButtom();
        DisablePanel();
        GoNextStagePanel.SetActive(true);
        mainBlurEffect.enabled = true;
        RecoveryStageMenu();
        if(Common.CheckStageKind(nextStage)) GoNextStageTitle.text = CommonData.languageManager.GetTextValue("Msg.GoNextStage");
        else GoNextStageTitle.text = CommonData.languageManager.GetTextValue("Msg.StageEnd");
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Resets shared data, records nextStage as both the stage and the current stage, replaces the
    /// mission with one made for that stage, then saves. Saving last writes the new stage and
    /// mission to the file.
    /// </summary>
    public void OnNextStageOK()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.unitState = Common.STATE_IDLE;
        CommonData.unitPositionIs = false;
        CommonData.InitCommonData();
        CommonData.SetStage(nextStage);
        CommonData.SetStageCurrent(nextStage);
        CommonData.DropMission();
        CommonData.MakeMission(nextStage);
        CommonData.WriteSaveFile();
        // LoadScene takes effect on a later frame, so the lines below still run on this one.
        SceneManager.LoadScene("Loading");
        GoNextStagePanel.SetActive(false);
        mainBlurEffect.enabled = false;
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Dismisses the prompt and returns to the HUD without leaving the stage.
    /// </summary>
    public void OnNextStageCancel()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.unitState = Common.STATE_IDLE;
        CommonData.unitPositionIs = false;
        EnableButtom();
        DisablePanel();
        GoNextStagePanel.SetActive(false);
        mainBlurEffect.enabled = false;
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Prepares the battle through BattleManager, then shows the opening speech with only the
    /// accept button. Each call draws a fresh StartSpeech01 to StartSpeech03 line.
    /// </summary>
    public void OnBattleReady()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.unitState = Common.STATE_IDLE;
        battleManager.ReadyBattle();
        battleManager.ReadyBattleAlly();
        battleManager.ReadyBattleEnemy();
        DisableButtom();
        DisablePanel();
        battleSpeechPanel.SetActive(true);
        battleSpeechText.text = CommonData.languageManager.GetTextValue("Battle.StartSpeech0"+Random.Range(1,4).ToString());
        battleSpeechAcceptButton.gameObject.SetActive(true);
        battleSpeechWinButton.gameObject.SetActive(false);
        battleSpeechLoseButton.gameObject.SetActive(false);
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Shows the win speech with only the win button, which leads to OnBattleSpeechWin.
    /// </summary>
    public void OnBattleResultWin()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.unitState = Common.STATE_IDLE;
        DisableButtom();
        DisablePanel();
        battleSpeechPanel.SetActive(true);
        battleSpeechText.text = CommonData.languageManager.GetTextValue("Battle.WinSpeech01");
        battleSpeechAcceptButton.gameObject.SetActive(false);
        battleSpeechWinButton.gameObject.SetActive(true);
        battleSpeechLoseButton.gameObject.SetActive(false);
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Shows the lose speech with only the lose button, which leads to OnBattleSpeechLose.
    /// </summary>
    public void OnBattleResultLose()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.unitState = Common.STATE_IDLE;
        DisableButtom();
        DisablePanel();
        battleSpeechPanel.SetActive(true);
        battleSpeechText.text = CommonData.languageManager.GetTextValue("Battle.LoseSpeech01");
        battleSpeechAcceptButton.gameObject.SetActive(false);
        battleSpeechWinButton.gameObject.SetActive(false);
        battleSpeechLoseButton.gameObject.SetActive(true);
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Accepting the opening speech starts the battle and replaces the speech panel with the rhythm
    /// battle panel.
    /// </summary>
    public void OnBattleSpeechOk()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.unitState = Common.STATE_IDLE;
        battleManager.StartBattle();
        DisableButtom();
        DisablePanel();
        battlePanel.SetActive(true);
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Ends the battle and returns to the HUD. The win and lose buttons take the same path.
    /// </summary>
    public void OnBattleSpeechWin()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.unitState = Common.STATE_IDLE;
        CommonData.unitPositionIs = false;
        battleManager.EndBattle();
        EnableButtom();
        DisablePanel();
        RefreshCommonDataPopupPanel();
    }
    public void OnBattleSpeechLose()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.unitState = Common.STATE_IDLE;
        CommonData.unitPositionIs = false;
        battleManager.EndBattle();
        EnableButtom();
        DisablePanel();
        RefreshCommonDataPopupPanel();
    }
    /// <summary>
    /// Tap handler for a rhythm marker. The marker's x scale must be passed to BattleManager before
    /// it is collapsed to zero and hidden, because afterwards it would read 0. The ally order
    /// returned next picks which fixed circle plays its touch effect, but only if
    /// Common.CheckBattleCircleCnt accepts it.
    /// </summary>
    public void OnBattleCircleButton(int circle)
    {
        battleManager.SetRhythmScale(circle, battleButton[circle].transform.localScale.x);
        battleManager.SetRhythmEnd(circle);
        battleButton[circle].transform.localScale = new Vector3(0.0f,0.0f,0.0f);
        battleButton[circle].gameObject.SetActive(false);
        int allyOrder = battleManager.GetRhythmAllyOrder(circle);
        battleManager.TouchRhythm();
        if(Common.CheckBattleCircleCnt(allyOrder)) battleCircleImage[allyOrder].GetComponent<BattleCircleImage>().TouchCircle();
    }
    /// <summary>
    /// First step of giving up. The end button is swapped for give-up and cancel, and
    /// OnBattleEndCancelButton swaps them back.
    /// </summary>
    public void OnBattleEndButton()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        battleEndButton.gameObject.SetActive(false);
        battleEndGiveupButton.gameObject.SetActive(true);
        battleEndCancelButton.gameObject.SetActive(true);
    }
    /// <summary>
    /// Ends the battle like a finished one but skips the result speech.
    /// </summary>
    public void OnBattleEndGiveupButton()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        CommonData.unitState = Common.STATE_IDLE;
        CommonData.unitPositionIs = false;
        battleManager.EndBattle();
        EnableButtom();
        DisablePanel();
        RefreshCommonDataPopupPanel();
    }
    public void OnBattleEndCancelButton()
    {
        CommonData.mainPlayerLimitDate = Time.time;
        battleEndButton.gameObject.SetActive(true);
        battleEndGiveupButton.gameObject.SetActive(false);
        battleEndCancelButton.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows a battle message in opaque white.
    /// </summary>
    public void BattleInputMsg(string str)
    {
        battleMessage.text = str;
        battleMessage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }
    /// <summary>
    /// Places marker order on circle image circle by copying that image's anchors, and shows it at
    /// double scale. Both indices must pass Common.CheckBattleCircleCnt, or nothing happens.
    /// OnBattleCircleButton reads this scale back when the marker is tapped.
    /// </summary>
    public void BattleEnableCircle(int circle, int order)
    {
        if(Common.CheckBattleCircleCnt(circle) && Common.CheckBattleCircleCnt(order))
        {
            battleButton[order].gameObject.SetActive(true);
            battleButton[order].GetComponent<RectTransform>().anchorMin = battleCircleImage[circle].GetComponent<RectTransform>().anchorMin;
            battleButton[order].GetComponent<RectTransform>().anchorMax = battleCircleImage[circle].GetComponent<RectTransform>().anchorMax;
            battleButton[order].transform.localScale = new Vector3(2.0f,2.0f,2.0f);
        }
    }
    /// <summary>
    /// Tints the battle panel half-transparent blue for true and red for false. BattlePanelRecovery
    /// then fades the tint out.
    /// </summary>
    public void BattlePanelResult(bool result)
    {
        if(result) battlePanel.GetComponent<Image>().color = new Color(0.2f,0.7f,1.0f,0.5f);
        else battlePanel.GetComponent<Image>().color = new Color(1.0f,0.2f,0.3f,0.5f);
    }
    /// <summary>
    /// Called each frame from Update. The alpha is lowered by 1*deltaTime per frame within 0..1, so
    /// a 0.5 tint clears in about half a second and then the check stops.
    /// </summary>
    public void BattlePanelRecovery()
    {
        if(battlePanel.GetComponent<Image>().color.a > 0.0f)
        {
            Color newColor = battlePanel.GetComponent<Image>().color;
            newColor.a = Common.safeDataFloatDec(newColor.a, 0.0f, 1.0f, 1.0f*Time.deltaTime);
            battlePanel.GetComponent<Image>().color = newColor;
        }
    }
    /// <summary>
    /// Sets marker num's icon to the attribute's image when Common.CheckAttributeKind accepts attr.
    /// Otherwise the current sprite stays.
    /// </summary>
    public void RefreshRhythmButtonImage(int num, Common.ATTRIBUTE attr)
    {
        if(Common.CheckAttributeKind(attr)) battleButtonImage[num].overrideSprite = Resources.Load<Sprite>(Common.ATTRIBUTE_INFO[(int)attr].GetImage());
    }
}
