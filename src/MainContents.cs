/*
 * Runs the main menu: Start fills every label from CommonData.languageManager and caches the
 * AudioSource, and each click handler plays the click sound, stamps CommonData.mainPlayerLimitDate
 * with Time.time, usually hides all panels through DisableMainPanelElement and then toggles or
 * shows its own one. Update fades the mission-complete view and hides it once faded, while
 * LateUpdate sets the request and complete badges each frame from CommonData's mission checks.
 * Store handlers hand purchases to CommonData or Purchaser, and stage buttons spend a heart,
 * select a stage and load the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainContents : MonoBehaviour {
    /// <summary>
    /// menuTabs and interiorTabs are swapped as a pair: OnClickInteriorTab shows the interior set
    /// and OnClickCloseTab the menu set.
    /// </summary>
    public GameObject menuTabs;
    public GameObject interiorTabs;
    public GameObject mainPanel;
    public MissionPopupPanel missionPopupPanel;
    public GameObject stageScrollView;
    public GameObject inventoryScrollView;
    public GameObject missionScrollView;
    public GameObject completeView;
    public GameObject petScrollView;
    public GameObject storeScrollView;
    public GameObject storeBuyHeartPanel;
    public GameObject storeBuyPotionPanel;
    public GameObject buildScrollView;
    public GameObject tileScrollView;
    public GameObject wallScrollView;
    public GameObject furnitureScrollView;
    /// <summary>
    /// Shown by OnEnableMainFurniture and OnClickFurniture, hidden by the other enable handlers,
    /// OnClickFurnitureControl and DisableMainPanelElement; IsEnableMainPanelElement and
    /// IsEnableMainPanelInterior count it, IsEnableMainPanelCamera does not.
    /// </summary>
    public GameObject furnitureControll;
    public GameObject RequestBadgeImage;
    public GameObject CompleteBadgeImage;
    public Text completeText;
    public Image completeSpeechImage;
    public Text completeSpeechText;
    public Image completeImage;
    public Text MelloweenText;
    public Text WoodiaText;
    public Text BambabaText;
    public Text WizrockText;
    public Text GraveyardText;
    public Text DesertValleyText;
    public Text storeBuyHeartNameText;
    public Text storeBuyHeartPriceText;
    public Text storeBuyHeartOkText;
    public Text storeBuyHeartCancelText;
    public Text storeBuyPotionNameText;
    public Text storeBuyPotionPriceText;
    public Text storeBuyPotionOkText;
    public Text storeBuyPotionCancelText;
    public Text InteriorBtnText;
    public Text QuestTabBtnText;
    public Text StageTabBtnText;
    public Text InventoryTabBtnText;
    public Text StoreTabBtnText;
    public Text InteriorCloseBtnText;
    public Text BuildTabBtnText;
    public Text TileTabBtnText;
    public Text WallTabBtnText;
    public Text FurnitureTabBtnText;
    public Text TrashBtnText;
    public Text RemoveBtnText;
    public Text CancelBtnText;
    public Text OkBtnText;
    public Text FurnitureTrashBtnText;
    public Text FurnitureRemoveBtnText;
    public Text FurnitureOkBtnText;
    public Text FurnitureCancelBtnText;
    /// <summary>
    /// One source serves every click; assigning a clip and calling Play restarts it, so a new click
    /// or the heart refill sound cuts off whatever was playing.
    /// </summary>
    private AudioSource menuAudioSource;
    public AudioClip clickSound;
    public AudioClip heartRefillSound;
    /// <summary>
    /// Alpha of the complete view, starting at 1. Update lowers it while the view is shown and,
    /// once it is at or below 0, hides the view every frame, so OnClickMissionComplete must reset
    /// it to 1 before showing the view again.
    /// </summary>
    float completeOpacity = 1.0f;

    /// <summary>
    /// Btn.Delete, Btn.Remove, Btn.OK and Btn.Cancel each fill both the plain and the
    /// Furniture-prefixed button labels, Btn.Cancel also fills both store cancel labels and Buy
    /// fills both store OK labels. The AudioSource lookup at the end must find a component on this
    /// object, because every click handler plays through it.
    /// </summary>
    void Start() {
        // UI에 텍스트 할당
        InteriorBtnText.text = CommonData.languageManager.GetTextValue("Btn.Interior");
        QuestTabBtnText.text = CommonData.languageManager.GetTextValue("Quest");
        StageTabBtnText.text = CommonData.languageManager.GetTextValue("Btn.Stage");
        InventoryTabBtnText.text = CommonData.languageManager.GetTextValue("Btn.Inventory");
        StoreTabBtnText.text = CommonData.languageManager.GetTextValue("Btn.Store");
        InteriorCloseBtnText.text = CommonData.languageManager.GetTextValue("Btn.Close");
        BuildTabBtnText.text = CommonData.languageManager.GetTextValue("Btn.Build");
        TileTabBtnText.text = CommonData.languageManager.GetTextValue("Btn.Tile");
        WallTabBtnText.text = CommonData.languageManager.GetTextValue("Btn.Wall");
        FurnitureTabBtnText.text = CommonData.languageManager.GetTextValue("Btn.Furniture");
        TrashBtnText.text = CommonData.languageManager.GetTextValue("Btn.Delete");
        RemoveBtnText.text = CommonData.languageManager.GetTextValue("Btn.Remove");
        CancelBtnText.text = CommonData.languageManager.GetTextValue("Btn.Cancel");
        OkBtnText.text = CommonData.languageManager.GetTextValue("Btn.OK");
        FurnitureTrashBtnText.text = CommonData.languageManager.GetTextValue("Btn.Delete");
        FurnitureRemoveBtnText.text = CommonData.languageManager.GetTextValue("Btn.Remove");
        FurnitureOkBtnText.text = CommonData.languageManager.GetTextValue("Btn.OK");
        FurnitureCancelBtnText.text = CommonData.languageManager.GetTextValue("Btn.Cancel");
        completeSpeechText.text = CommonData.languageManager.GetTextValue("Quest.ThankYou");
        MelloweenText.text = CommonData.languageManager.GetTextValue("Stage.Melloween");
        WoodiaText.text = CommonData.languageManager.GetTextValue("Stage.Woodia");
        BambabaText.text = CommonData.languageManager.GetTextValue("Stage.Bambaba");
        WizrockText.text = CommonData.languageManager.GetTextValue("Stage.Wizrock");
        GraveyardText.text = CommonData.languageManager.GetTextValue("Stage.Graveyard");
        DesertValleyText.text = CommonData.languageManager.GetTextValue("Stage.DesertValley");        
        storeBuyHeartOkText.text = CommonData.languageManager.GetTextValue("Buy");
        storeBuyHeartCancelText.text = CommonData.languageManager.GetTextValue("Btn.Cancel");
        storeBuyPotionOkText.text = CommonData.languageManager.GetTextValue("Buy");
        storeBuyPotionCancelText.text = CommonData.languageManager.GetTextValue("Btn.Cancel");

        // 게임 오브젝트 캐싱
        menuAudioSource = GetComponent<AudioSource>();
    }

    private void Update() {
        if (completeView.activeSelf) {
            if (completeOpacity > 0) {
                // 미션 완료 -> 없어짐
                float alpha = Common.safeDataFloatDec(completeOpacity, 0, 1.5f, 0.3f * Time.deltaTime);
                // One white color with the faded alpha is shared by all four graphics so the text,
                // speech bubble and image fade in step.
                Color col = new Color(1, 1, 1, alpha);

                completeText.color = col;
                completeSpeechImage.color = col;
                completeSpeechText.color = col;
                completeImage.color = col;

                completeOpacity = alpha;
            }
        }

        // Complete 화면이 사라졌다면, 비활성화
        if (completeOpacity <= 0) {
            completeView.SetActive(false);
        } 
    }

    /// <summary>
    /// Runs after every Update in the frame, so mission state changed during this frame's Updates
    /// shows on the badges at once.
    /// </summary>
    private void LateUpdate() {
        RefreshMissionBadge();
    }

    // 뱃지 체크
    public void RefreshMissionBadge() {
        // The branches are tested in order: a mission that is allowed but not yet cleared falls to
        // the last branch and hides both badges, and the second branch shows the request badge
        // whatever CheckMissionClear would return.
        if (CommonData.CheckMissionExists() && CommonData.CheckMissionAllow() && CommonData.CheckMissionClear()) {
            // 완료햇을 때
            RequestBadgeImage.SetActive(false);
            CompleteBadgeImage.SetActive(true);
        } else if (CommonData.CheckMissionExists() && !CommonData.CheckMissionAllow()) {
            // 요청할 때 
            RequestBadgeImage.SetActive(true);
            CompleteBadgeImage.SetActive(false);
        } else {
            // 아무것도 없을 때 or 완료되지 않았을 때
            RequestBadgeImage.SetActive(false);
            CompleteBadgeImage.SetActive(false);
        }
    }

    public void RefreshMissionComplete() {
    }

    /// <summary>
    /// True when any of twelve panels is open; completeView is left out, so a fading completion
    /// notice does not block the store shortcuts that call this.
    /// </summary>
    public bool IsEnableMainPanelElement() {
        if(stageScrollView.activeSelf || inventoryScrollView.activeSelf ||  
            missionScrollView.activeSelf || petScrollView.activeSelf ||
            storeScrollView.activeSelf || storeBuyHeartPanel.activeSelf || storeBuyPotionPanel.activeSelf || 
            buildScrollView.activeSelf || tileScrollView.activeSelf || wallScrollView.activeSelf || furnitureScrollView.activeSelf || furnitureControll.activeSelf) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Covers only the tile, wall and furniture lists and the furniture controller; buildScrollView
    /// is not counted.
    /// </summary>
    public bool IsEnableMainPanelInterior() {
        if(tileScrollView.activeSelf || wallScrollView.activeSelf ||  
            furnitureScrollView.activeSelf || furnitureControll.activeSelf) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Same panels as IsEnableMainPanelElement except furnitureControll, so with only the
    /// controller shown this returns false.
    /// </summary>
    public bool IsEnableMainPanelCamera() {
        if(stageScrollView.activeSelf || inventoryScrollView.activeSelf ||  
            missionScrollView.activeSelf || petScrollView.activeSelf ||
            storeScrollView.activeSelf || storeBuyHeartPanel.activeSelf || storeBuyPotionPanel.activeSelf ||
            buildScrollView.activeSelf || tileScrollView.activeSelf || wallScrollView.activeSelf || furnitureScrollView.activeSelf) {
            return true;
        } else {
            return false;
        }
    }
    public void SetActiveMenuTab(bool active) {
        menuTabs.SetActive(active);
    }

    public void SetActiveInteriorTab(bool active) {
        interiorTabs.SetActive(active);
    }

    public void SetActiveMainPanel(bool active) {
        mainPanel.SetActive(active);
    }

    /// <summary>
    /// Hides thirteen panels including completeView but leaves menuTabs, interiorTabs and mainPanel
    /// alone; completeOpacity is not reset here.
    /// </summary>
    public void DisableMainPanelElement() {
        stageScrollView.SetActive(false);
        inventoryScrollView.SetActive(false);
        missionScrollView.SetActive(false);
        completeView.SetActive(false);
        petScrollView.SetActive(false);
        storeScrollView.SetActive(false);
        storeBuyHeartPanel.SetActive(false);
        storeBuyPotionPanel.SetActive(false);
        buildScrollView.SetActive(false);
        tileScrollView.SetActive(false);
        wallScrollView.SetActive(false);
        furnitureScrollView.SetActive(false);
        furnitureControll.SetActive(false);
    }

    /// <summary>
    /// Shared entry step for opening the menu; besides sound and timestamp it only hides the
    /// furniture controller, leaving other panels as they were.
    /// </summary>
    public void OnEnableMainMenu() {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        // 작업방 컨트롤러 제거
        furnitureControll.SetActive(false);
    }

    /// <summary>
    /// Unlike the store shortcuts this runs whatever panels are open, and since OnClickMissionTab
    /// toggles, calling it while the mission list is showing closes the list. The click sound is
    /// started twice, the second Play restarting the first.
    /// </summary>
    public void OnEnableMainMenuMissionTab() {
        OnEnableMainMenu();
        OnClickMissionTab();
    }

    /// <summary>
    /// Does nothing while any counted panel is open; when it runs, the store list is closed, so
    /// OnClickStoreTab's toggle always opens it.
    /// </summary>
    public void OnEnableMainMenuStoreTab() {
        if(!IsEnableMainPanelElement()) {
            OnEnableMainMenu();
            OnClickStoreTab();
        }
    }

    /// <summary>
    /// Same guard as the store shortcut, then opens the heart purchase panel.
    /// </summary>
    public void OnEnableMainMenuStoreTabHeart() {
        if(!IsEnableMainPanelElement()) {
            OnEnableMainMenu();
            OnClickStoreTabHeart();
        }
    }

    public void OnEnableMainInterior() {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        // 작업방 컨트롤러 제거
        furnitureControll.SetActive(false);
    }

    /// <summary>
    /// Of OnEnableMainMenu, OnEnableMainInterior, OnEnableMainFurniture and OnDisableMain, which
    /// share the same steps, only this one shows the furniture controller.
    /// </summary>
    public void OnEnableMainFurniture() {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        // 작업방 컨트롤러 표시
        furnitureControll.SetActive(true);
    }

    public void OnDisableMain() {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;
        
        // 작업방 컨트롤러 제거
        furnitureControll.SetActive(false);
    }

    /// <summary>
    /// The open state is read before DisableMainPanelElement because that call hides this view;
    /// read afterwards it would always be false and the tab could never close itself.
    /// </summary>
    public void OnClickStageTab() {
        bool isActive = stageScrollView.activeSelf;

        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        // Example: tapping Stage while it is open gives isActive true, everything is hidden and
        // the view stays off; tapping it while Inventory is open gives false, Inventory is hidden
        // and Stage opens. The inventory, mission, pet, store, build, tile, wall and furniture
        // tabs below follow this same pattern.
        stageScrollView.SetActive(!isActive);
    }

    public void OnClickInventoryTab() {
        bool isActive = inventoryScrollView.activeSelf;

        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        inventoryScrollView.SetActive(!isActive);
    }

    public void OnClickMissionTab() {
        bool isActive = missionScrollView.activeSelf;

        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        missionScrollView.SetActive(!isActive);

        // 미션 완료창 닫음
        completeView.SetActive(false);
    }

    public void OnClickPetTab() {
        bool isActive = petScrollView.activeSelf;

        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        petScrollView.SetActive(!isActive);
    }

    /// <summary>
    /// No toggle here: panels are hidden and the tab bars swapped, and OnClickCloseTab undoes it.
    /// </summary>
    public void OnClickInteriorTab() {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        SetActiveMenuTab(false);
        SetActiveInteriorTab(true);
    }

    public void OnClickStoreTab() {
        bool isActive = storeScrollView.activeSelf;

        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        storeScrollView.SetActive(!isActive);
    }

    public void OnClickBuildTab() {
        bool isActive = buildScrollView.activeSelf;

        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        buildScrollView.SetActive(!isActive);
    }

    public void OnClickTileTab() {
        bool isActive = tileScrollView.activeSelf;

        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        tileScrollView.SetActive(!isActive);
    }

    public void OnClickWallTab() {
        bool isActive = wallScrollView.activeSelf;

        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        wallScrollView.SetActive(!isActive);
    }

    public void OnClicFurnitureTab() {
        bool isActive = furnitureScrollView.activeSelf;

        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        furnitureScrollView.SetActive(!isActive);
    }

    /// <summary>
    /// Returns from the interior set to the menu tabs after hiding every panel.
    /// </summary>
    public void OnClickCloseTab() {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        SetActiveMenuTab(true);
        SetActiveInteriorTab(false);
    }

    /// <summary>
    /// No sound or panel change; only the timestamp, then the popup panel handles acceptance.
    /// </summary>
    public void OnClickMissionAccept() {
        CommonData.mainPlayerLimitDate = Time.time;

        missionPopupPanel.OnGetMissionAccept();
    }

    public void OnClickMissionComplete() {
        CommonData.mainPlayerLimitDate = Time.time;

        missionPopupPanel.OnCompleteMissionComplete();

        // 탭 이동
        missionScrollView.SetActive(false);
        // completeOpacity is reset before activating the view; otherwise a value left at 0 by an
        // earlier fade would make Update hide the view in the next frame.
        completeOpacity = 1.0f;
        completeView.SetActive(true);
        RefreshMissionComplete();
    }

    public void OnClickStoreTabHeart() {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();
        storeBuyHeartPanel.SetActive(true);
        storeBuyHeartNameText.text = CommonData.languageManager.GetTextValue("RefillHeart");
        // The displayed price is a literal string, while OnClickStoreBuyHeartOK checks
        // Common.HEART_BUY_NEED_POTION, so the two are set in separate places.
        storeBuyHeartPriceText.text = "50";
    }

    public void OnClickStoreBuyHeartOK() {
        CommonData.mainPlayerLimitDate = Time.time;

        // Checks run in order: a full heart stops first, then too few potions for
        // HEART_BUY_NEED_POTION, and only then BuyHeart is tried; just the successful purchase
        // plays the refill sound and closes the panel, every other path keeps it open with a
        // message.
        if(CommonData.CheckFullHeart()) {
            menuAudioSource.clip = clickSound;
            menuAudioSource.Play();
            CommonData.InputMsg(CommonData.languageManager.GetTextValue("Msg.HeartIsFull"));
        } else if(!CommonData.CheckUsePotion(Common.HEART_BUY_NEED_POTION)) {
            menuAudioSource.clip = clickSound;
            menuAudioSource.Play();
            CommonData.InputMsg(CommonData.languageManager.GetTextValue("Msg.NotEnoughPotions"));
        } else {
            if(CommonData.BuyHeart()) {
                menuAudioSource.clip = heartRefillSound;
                menuAudioSource.Play();
                storeBuyHeartPanel.SetActive(false);
                CommonData.InputMsg(CommonData.languageManager.GetTextValue("Msg.HeartRefillSuccess"));
            } else {
                menuAudioSource.clip = clickSound;
                menuAudioSource.Play();
                CommonData.InputMsg(CommonData.languageManager.GetTextValue("Msg.HeartRefillFail"));
            }
        }        
    }

    public void OnClickStoreBuyHeartCancel() {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;
        
        // Unlike the tab handlers this goes straight back to the store list without
        // DisableMainPanelElement, so other open panels stay as they are.
        storeScrollView.SetActive(true);
        storeBuyHeartPanel.SetActive(false);
    }

    public void OnClickStoreTabPotion(int num) {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;

        DisableMainPanelElement();

        Debug.Log("<OnClickStoreTabPotion> num: " + num);
        Debug.Log("<OnClickStoreTabPotion> ProductInfoList.Length : " + Purchaser.ProductInfoList.Length);
        // num indexes Purchaser.ProductInfoList directly; a value outside 0 to Length minus 1
        // throws IndexOutOfRangeException after all panels are already hidden. storeBuyPotionPanel
        // is not shown on this path.
        Purchaser.Instance.BuyProductID(Purchaser.ProductInfoList[num].GetProductId());        
    }

    public void OnClickStoreBuyPotionCancel() {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;
        
        // Mirrors OnClickStoreBuyHeartCancel for the potion panel.
        storeScrollView.SetActive(true);
        storeBuyPotionPanel.SetActive(false);
    }

    public void OnClickStageButton(GameObject btnObject) {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();
        
        CommonData.mainPlayerLimitDate = Time.time;

        // The button's tag must exactly match one of these stage names, and that stage is set as
        // the current one, whose scene StageLoading loads. Any other tag does nothing.
        if (btnObject.tag.ToString() == "Melloween") {
            // Each branch does nothing beyond the click sound when CheckUseHeart fails. Otherwise
            // the heart is spent, ResetMapFruitCount runs before the next scene's Fruits objects
            // call IncMapFruitCount on Start, and the stage is set before the Loading scene
            // replaces this one.
            if (CommonData.CheckUseHeart()) {
                CommonData.UseHeart();
                CommonData.ResetMapFruitCount();
                CommonData.SetStageCurrent(Common.STAGES.STAGES_MELLOWEEN);
                SceneManager.LoadScene("Loading");
            }
        } else if(btnObject.tag.ToString() == "Woodia") {
            if (CommonData.CheckUseHeart()) {
                CommonData.UseHeart();
                CommonData.ResetMapFruitCount();
                CommonData.SetStageCurrent(Common.STAGES.STAGES_WOODIA);
                SceneManager.LoadScene("Loading");
            }
        } else if(btnObject.tag.ToString() == "Bambaba") {
            if (CommonData.CheckUseHeart()) {
                CommonData.UseHeart();
                CommonData.ResetMapFruitCount();
                CommonData.SetStageCurrent(Common.STAGES.STAGES_BAMBABA);
                SceneManager.LoadScene("Loading");
            }
        } else if(btnObject.tag.ToString() == "Wizrock") {
            if (CommonData.CheckUseHeart()) {
                CommonData.UseHeart();
                CommonData.ResetMapFruitCount();
                CommonData.SetStageCurrent(Common.STAGES.STAGES_WIZROCK);
                SceneManager.LoadScene("Loading");
            }
        } else if(btnObject.tag.ToString() == "Graveyard") {
            if (CommonData.CheckUseHeart()) {
                CommonData.UseHeart();
                CommonData.ResetMapFruitCount();
                CommonData.SetStageCurrent(Common.STAGES.STAGES_GRAVEYAR);
                SceneManager.LoadScene("Loading");
            }
        } else if(btnObject.tag.ToString() == "DesertValley") {
            if (CommonData.CheckUseHeart()) {
                CommonData.UseHeart();
                CommonData.ResetMapFruitCount();
                CommonData.SetStageCurrent(Common.STAGES.STAGES_DESERTVALLEY);
                SceneManager.LoadScene("Loading");
            }
        }
    }

    // 가구 배치하러가기
    public void OnClickFurniture() {
        // Swaps the furniture list and interior tabs for the controller; OnClickFurnitureControl
        // reverses it. Neither calls DisableMainPanelElement, so other panels keep their state.
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;
        interiorTabs.SetActive(false);
        furnitureScrollView.SetActive(false);
        furnitureControll.SetActive(true);
    }

    // 배치된 가구 관리하러가기
    public void OnClickFurnitureControl() {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();

        CommonData.mainPlayerLimitDate = Time.time;
        interiorTabs.SetActive(true);
        furnitureScrollView.SetActive(true);
        furnitureControll.SetActive(false);
    }
}
