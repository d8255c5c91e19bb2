/*
 * Runs the main menu's tabs and popup panels and connects each button to the shared game state in
 * CommonData (hearts, potions, pets, current stage, camera focus). Start fills in every localized
 * label once and decides whether the opening stage guide is shown. A typical click handler plays
 * the click sound, resets CommonData.mainPlayerLimitDate to Time.time, closes every panel, opens
 * its own panel and then calls RefreshCommonDataPopupPanel, so CommonData.popupPanel tracks
 * whether any panel is open. Pet picks are polled: each LateUpdate compares
 * CommonData.petNumSelect and petNumMerge with copies kept here, and opens the pet or merge
 * details when a pick changes and passes validation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

/// <summary>
/// Unity serializes the public fields, which are assigned in the Inspector. Start and the handlers
/// dereference them without null checks, so any unassigned reference throws the first time it is
/// used.
/// </summary>
public class MainPanels : MonoBehaviour {
	// パネル系
	private GameObject pets;
	/// <summary>
	/// pets and petFocus are not Inspector fields. Start finds them by scene object name, so
	/// objects named "Pets" and "PetFocus" must exist when the scene starts.
	/// </summary>
	private GameObject petFocus;
	/// <summary>
	/// EnableTab and DisableTab show and hide these tab objects as a group.
	/// </summary>
	public GameObject stageTab;
	public GameObject petTab;
	public GameObject collectTab;
	public GameObject storeTab;
	public GameObject settingTab;
	// テキスト系
	// タブ
	public Text stageTabText;		//ステージタブ
	public Text petTabText;			//フレンズタブ
	public Text collectTabText;		//コレクションタブ
	public Text storeTabText;		//ストアタブ
	public Text settingTabText;		//設定タブ
	// ステージ
	public GameObject stagePanel;
	/// <summary>
	/// Start shows this panel only when CommonData.stageIsGuide is false, and it hides the tabs at
	/// the same time. The tabs come back only when OnStageGuideLate or OnStageGuideOk runs, or when
	/// a stage launches.
	/// </summary>
	public GameObject stageGuidePanel;
	// フレンズ
	public GameObject petPanel;
	// ストア
	public GameObject storePanel;
	public GameObject storeBuyHeartPanel;
	public GameObject storeBuyPotionPanel;
	// ガイド
	public GameObject guidePanel;
	/// <summary>
	/// Opened by OnClickStoreTabPotion while a store purchase request is made through Purchaser.
	/// </summary>
	public GameObject purchaserPanel;
	// 設定
	public GameObject settingPanel;
	// 終　了
	public GameObject quitPanel;
	// ゲーム開始案内
	public Text stageGuideSpeechText;		//説明文
	public Text stageGuideEnterButtonText;	//遊ぶボタン
	public Text stageGuideLateButtonText;	//あとにするボタン
	public Text stageGuideOkButtonText;		//開始。ステージへ
	// ステージ詳細
	public GameObject[] stageButtonOpen = new GameObject[Common.STAGE_KIND_MAX];	//開放済ステージボタン
	public GameObject[] stageButtonClose = new GameObject[Common.STAGE_KIND_MAX];	//未開放ステージボタン
	/// <summary>
	/// Start writes six fixed keys into indexes 0 to 5, so this array needs at least six assigned
	/// Text elements.
	/// </summary>
	public Text[] stageNameText = new Text[Common.STAGE_KIND_MAX];			//ステージ名
	/// <summary>
	/// Each entry shows STAGE_INFO[i].GetNeedPotion(), the same value OnStageSelect checks and
	/// spends.
	/// </summary>
	public Text[] stagePotionText = new Text[Common.STAGE_KIND_MAX];		//必要なポーション
	// フレンズ
	public GameObject petSelectNamePanel;	//選択名
	public GameObject petSelectInfoPanel;	//選択情報
	/// <summary>
	/// These merge sub-panels are not part of IsPanel or DisablePanel. RefreshPetPanel,
	/// RefreshPetPanelMerge and the merge handlers switch them directly.
	/// </summary>
	public GameObject petMergeNamePanel;	//合一名
	public GameObject petMergeInfoPanel;	//合一情報
	public GameObject petDeletePanel;		//削除確認
	/// <summary>
	/// Only one of the mount and unmount buttons is shown, depending on CheckPetUse for the
	/// selected pet.
	/// </summary>
	public Button petDeleteButton;			//削除ボタン
	public Button petMountButton;			//パーティー入りボタン
	public Button petUnmountButton;			//パーティー外しボタン
	public Button petMergeButton;			//合一化ボタン
	public Button petMergeOkButton;			//合一化OKボタン
	public Button petMergeCancelButton;		//合一化キャンセルボタン
	public Text petDeleteButtonText;		//削除ボタンテキスト
	public Text petDeleteTitleText;			//削除タイトルテキスト
	public Text petDeletePriceText;			//削除価格テキスト
	public Text petDeleteOkText;			//削除確定テキスト
	public Text petDeleteCancelText;		//削除取消テキスト
	public Text petMountButtonText;			//パーティー入りボタンテキスト
	public Text petUnmountButtonText;		//パーティー外しボタンテキスト
	public Text petMergeButtonText;			//合一化ボタンテキスト
	public Text petMergeCancelButtonText;	//合一化キャンセルボタンテキスト
	public Text petMergePerText;			//合成確率テキスト
	public Text perMergeIconText;			//合一化アイコンテキスト
	// フレンズ情報
	public Text petSelectNameText;
	public Text petMergeNameText;
	// フレンズ選択
	public Text petSelectLevelText;
	public Text petSelectLevelValueText;
	public Text petSelectAttributeText;
	public Image petSelectAttributeImageRed;
	public Image petSelectAttributeImageGreen;
	public Image petSelectAttributeImageBlue;
	public Text petSelectPowerText;
	public Text petSelectPowerValueText;
	public Text petSelectHealText;
	public Text petSelectHealValueText;
	public Text petSelectHealthText;
	public Text petSelectHealthValueText;
	// フレンズ合成
	public Text petMergeLevelText;
	public Text petMergeLevelValueText;
	public Text petMergeAttributeText;
	public Image petMergeAttributeImageRed;
	public Image petMergeAttributeImageGreen;
	public Image petMergeAttributeImageBlue;
	public Text petMergePowerText;
	public Text petMergePowerValueText;
	public Text petMergeHealText;
	public Text petMergeHealValueText;
	public Text petMergeHealthText;
	public Text petMergeHealthValueText;
	/// <summary>
	/// Holds the merge percentage followed by "%". For example, a GetPetMergePer result of 30 is
	/// shown as "30%".
	/// </summary>
	public Text petMergePerValueText;
	/// <summary>
	/// Shows the potion cost of the merge, computed from the selected pet rather than the merge
	/// candidate.
	/// </summary>
	public Text petMergePotionText;
	//ストア
	public Text storeBuyHeartNameText;		//購入ハート名テキスト
	public Text storeBuyHeartPriceText;		//購入ハート価格テキスト
	public Text storeBuyHeartOkText;		//購入決定テキスト
	public Text storeBuyHeartCancelText;	//購入取消テキスト
	public Text storeBuyPotionNameText;		//購入ポーション名テキスト
	public Text storeBuyPotionPriceText;	//購入ポーション価格テキスト
	public Text storeBuyPotionOkText;		//購入決定テキスト
	public Text storeBuyPotionCancelText;	//購入取消テキスト
	//ガイド
	public Text guideSpeechText;	//ガイド発言
	public Text guideOKButtonText;	//OKボタン
	// 設定
	public GameObject settingPlayerRotationForwardImage;	//回転方向強制前進画像
	public GameObject settingPlayerRotationReverseImage;	//回転方向強制逆進画像
	public Text settingPlayerRotationName;	//回転方向選択名テキスト
	public Text settingPlayerRotationText;	//回転方向選択状態テキスト
	// 終了
	public Text quitMsgText;
	public Text quitOkBtnText;
	public Text quitCancelBtnText;
	/// <summary>
	/// Sets both the size of guideString and the exclusive upper bound of Random.Range in OnGuide.
	/// Start fills exactly six entries, so raising this value without adding keys leaves null
	/// entries that OnGuide could pick.
	/// </summary>
	public static readonly int GUIDE_STRING_KIND_MAX = 6;	//ガイド発言数
	// 内部情報
	private int petNumSelect = Common.COLLECT_PET_NULL;	//選択中フレンズ
	/// <summary>
	/// Merge-side counterpart of petNumSelect, compared with CommonData.petNumMerge by
	/// MouseUpPetMerge.
	/// </summary>
	private int petNumMerge = Common.COLLECT_PET_NULL;	//選択中合一フレンズ
	/// <summary>
	/// Filled in Start from six hint keys. OnGuide shows one of these entries at random each time
	/// the guide opens.
	/// </summary>
	private string[] guideString = new string[GUIDE_STRING_KIND_MAX];	//ガイド発言選択肢
	// 音
	private AudioSource menuAudioSource;	//サウンド
	public AudioClip clickSound;			//クリック
	public AudioClip heartRefillSound;		//ハート回復音

	// Use this for initialization
	void Start () {
		// パネル系
		pets = GameObject.Find ("Pets");
		// The pet panel handlers move the camera focus here, through CommonData.unitPositionTrsf.
		petFocus = GameObject.Find ("PetFocus");

		// テキスト系
		// タブ
		stageTabText.text = CommonData.languageManager.GetTextValue ("Btn.Stage");				//ステージ
		collectTabText.text = CommonData.languageManager.GetTextValue ("Btn.Collection");		//コレクション
		petTabText.text = CommonData.languageManager.GetTextValue ("Npc.Friends");				//フレンズ
		storeTabText.text = CommonData.languageManager.GetTextValue ("Btn.Store");				//ストア
		settingTabText.text = CommonData.languageManager.GetTextValue ("Setting");				//設定
		// ステージ
		stageGuideSpeechText.text = CommonData.languageManager.GetTextValue ("Msg.GreetingSpeech0");	//説明文
		stageGuideEnterButtonText.text = CommonData.languageManager.GetTextValue ("Btn.Enter");			//遊ぶボタン
		stageGuideLateButtonText.text = CommonData.languageManager.GetTextValue ("Btn.Late");			//あとにするボタン
		stageGuideOkButtonText.text = CommonData.languageManager.GetTextValue ("Btn.OK");				//開始。ステージへ
		// ステージ名
		stageNameText [0].text = CommonData.languageManager.GetTextValue ("Stage.Melloween");
		stageNameText [1].text = CommonData.languageManager.GetTextValue ("Stage.Woodia");
		stageNameText [2].text = CommonData.languageManager.GetTextValue ("Stage.Bambaba");
		stageNameText [3].text = CommonData.languageManager.GetTextValue ("Stage.Wizrock");
		stageNameText [4].text = CommonData.languageManager.GetTextValue ("Stage.Graveyard");
		stageNameText [5].text = CommonData.languageManager.GetTextValue ("Stage.DesertValley");
		// The potion costs come from STAGE_INFO instead of localization, so they are written as
		// plain numbers.
		for (int i = 0; i < Common.STAGE_KIND_MAX; i++) {
			stagePotionText [i].text = Common.STAGE_INFO [i].GetNeedPotion ().ToString ();
		}
		// ストア
		storeBuyHeartOkText.text = CommonData.languageManager.GetTextValue ("Buy");			//購入決定
		storeBuyHeartCancelText.text = CommonData.languageManager.GetTextValue ("Btn.Cancel");	//購入取消
		// ガイド
		// テキストは毎回切り替える
		guideSpeechText.text = "hihi";
		guideOKButtonText.text = CommonData.languageManager.GetTextValue ("Btn.OK");	//OKボタン
		// 選択ガイド
		this.guideString [0] = CommonData.languageManager.GetTextValue ("Npc.HintSpeech01");
		this.guideString [1] = CommonData.languageManager.GetTextValue ("Npc.HintSpeech02");
		this.guideString [2] = CommonData.languageManager.GetTextValue ("Npc.HintSpeech03");
		this.guideString [3] = CommonData.languageManager.GetTextValue ("Npc.HintSpeech04");
		this.guideString [4] = CommonData.languageManager.GetTextValue ("Npc.HintSpeech05");
		this.guideString [5] = CommonData.languageManager.GetTextValue ("Npc.HintSpeech06");
		// フレンズ
		petDeleteButtonText.text = CommonData.languageManager.GetTextValue ("Btn.Delete");			//削除
		petDeleteTitleText.text = CommonData.languageManager.GetTextValue ("Btn.Delete");			//削除
		petDeleteOkText.text = CommonData.languageManager.GetTextValue ("Btn.Delete");				//削除確定
		petDeleteCancelText.text = CommonData.languageManager.GetTextValue ("Btn.Cancel");			//削除取消
		petMountButtonText.text = CommonData.languageManager.GetTextValue ("PartyJoin");			//パーティー入り
		petUnmountButtonText.text = CommonData.languageManager.GetTextValue ("PartyExcept");		//パーティー外れ
		petMergeButtonText.text = CommonData.languageManager.GetTextValue ("Combine");				//合一化
		petMergeCancelButtonText.text = CommonData.languageManager.GetTextValue ("CombineCancel");	//合一化キャンセル
		petMergePerText.text = CommonData.languageManager.GetTextValue ("Probability");				//合一化成功率テキスト
		perMergeIconText.text = CommonData.languageManager.GetTextValue ("Combine");				//合一化アイコンテキスト
		petSelectLevelText.text = CommonData.languageManager.GetTextValue ("Level");			// レベル
		petSelectPowerText.text = CommonData.languageManager.GetTextValue ("Power");			// 攻撃
		petSelectHealText.text = CommonData.languageManager.GetTextValue ("Heal");				// 回復
		petSelectHealthText.text = CommonData.languageManager.GetTextValue ("Health");			// 体力
		petSelectAttributeText.text = CommonData.languageManager.GetTextValue ("Attribute");	// 属性
		petMergeLevelText.text = CommonData.languageManager.GetTextValue ("Level");			// レベル
		petMergePowerText.text = CommonData.languageManager.GetTextValue ("Power");			// 攻撃
		petMergeHealText.text = CommonData.languageManager.GetTextValue ("Heal");				// 回復
		petMergeHealthText.text = CommonData.languageManager.GetTextValue ("Health");			// 体力
		petMergeAttributeText.text = CommonData.languageManager.GetTextValue ("Attribute");	// 属性
		// 設定
		settingPlayerRotationName.text = CommonData.languageManager.GetTextValue ("Setting.DirectionReversing");	//回転方向強制
		settingPlayerRotationText.text = CommonData.languageManager.GetTextValue ("Setting.Normal");				//通常
		// 終了
		quitMsgText.text = CommonData.languageManager.GetTextValue ("Msg.Quit");
		quitOkBtnText.text = CommonData.languageManager.GetTextValue ("Btn.OK");
		quitCancelBtnText.text = CommonData.languageManager.GetTextValue ("Btn.Cancel");

		// ==========
		// サウンド
		menuAudioSource = GetComponent<AudioSource> ();

		// ==========
		// 最初に戻ったとき
		if (CommonData.stageIsGuide) {
			// ステージ周回終わり
			EnableTab ();
			// The tabs are usable immediately and the guide is not shown.
			stageGuidePanel.SetActive (false);
		} else {
			// ゲームスタート
			DisableTab ();
			// With the tabs hidden, the only ways forward are the guide's enter button
			// (OnStageGuideEnter) and its later button (OnStageGuideLate), which re-enables the
			// tabs.
			stageGuidePanel.SetActive (true);
		}
	}

	// UPDATE
	void Update(){
		// Only on Android does the Escape key (the system back button) open the quit confirmation.
		if (Common.FLATFORM_NUM == Common.FLATFORMKIND.FLATFORMKIND_ANDROID) {
			// GetKeyDown fires once per press. OnQuit does not toggle quitPanel, so pressing back
			// again while the dialog is open keeps it open.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				// 終　了
				OnQuit ();
			}
		}
	}

	// LATEUPDATE
	void LateUpdate(){
		// フレンズ
		MouseUpPet ();
		// LateUpdate runs after every Update of the frame, so a pick written to CommonData during
		// Update is handled in the same frame. MouseUpPet only acts while petMergeOrder equals
		// PET_MERGE_BASE, and MouseUpPetMerge only while it equals PET_MERGE_ITEM.
		MouseUpPetMerge ();
	}

	// ==========
	// タブ
	//	タブ有効化
	public void EnableTab(){
		// DisableTab is the exact inverse of this method. Callers use the pair to make the guide
		// panels modal.
		stageTab.SetActive (true);	
		petTab.SetActive(true);	
		storeTab.SetActive(true);	
		settingTab.SetActive(true);	
	}
	//	タブ無効化
	public void DisableTab(){
		stageTab.SetActive (false);	
		petTab.SetActive(false);	
		storeTab.SetActive(false);	
		settingTab.SetActive(false);	
	}

	// ==========
	//	パネル稼働中
	public bool IsPanel(){
		// Looks only at the ten top-level panels that DisablePanel closes. Pet sub-panels such as
		// petDeletePanel do not count. Keep this list and DisablePanel in step when adding a
		// panel.
		if (stagePanel.activeSelf
			|| stageGuidePanel.activeSelf
			|| petPanel.activeSelf
			|| storePanel.activeSelf
			|| storeBuyHeartPanel.activeSelf
			|| storeBuyPotionPanel.activeSelf
			|| guidePanel.activeSelf
			|| purchaserPanel.activeSelf
			|| settingPanel.activeSelf
			|| quitPanel.activeSelf
		) {
			// パネル稼働中
			return true;
		}
		// パネル非稼働中
		return false;
	}

	// ==========
	//	ポップアップパネルリフレーシュ
	public void RefreshCommonDataPopupPanel(){
		// Call this after any panel change. When nothing is open, it also clears the camera focus
		// and CommonData's pet data and resets petNumSelect. As a result, MouseUpPet treats the
		// next pick as new, even if it is the same pet.
		if (this.IsPanel ()) {
			// パネル稼働中
			CommonData.popupPanel = true;
		} else {
			// パネル非稼働中
			CommonData.popupPanel = false;
			CommonData.unitPositionIs = false;
			CommonData.InitPetData ();
			petNumSelect = Common.COLLECT_PET_NULL;
		}
	}

	// ==========
	//	パネル無効化
	public void DisablePanel(){
		// Callers run this first and then open a single panel, which keeps at most one top-level
		// panel open.
		stagePanel.SetActive (false);
		stageGuidePanel.SetActive (false);
		petPanel.SetActive (false);
		storePanel.SetActive (false);
		storeBuyHeartPanel.SetActive (false);
		storeBuyPotionPanel.SetActive (false);
		guidePanel.SetActive (false);
		purchaserPanel.SetActive (false);
		settingPanel.SetActive (false);
		quitPanel.SetActive (false);
	}

	// ==========
	//	ステージパネルリフレーシュ
	public void RefreshStagePanel(){
		// Runs on every stage tab click, so a stage unlocked since the last open shows up without
		// reloading the scene.
		for (int i = 0; i < Common.STAGE_KIND_MAX; i++) {
			if (CommonData.IsStageOpen ((Common.STAGES)i)) {
				// ステージ開放済
				this.stageButtonOpen [i].SetActive (true);
				this.stageButtonClose [i].SetActive (false);
			} else {
				// ステージ未開放
				this.stageButtonOpen [i].SetActive (false);
				this.stageButtonClose [i].SetActive (true);
			}
		}
	}

	// ==========
	//	設定パネルリフレーシュ
	public void RefreshSettingPanel(){
		// A true value means normal rotation. OnSettingPlayerRotation flips this value and then
		// calls this method again to redraw.
		if (CommonData.GetSettingRotation ()) {
			// 回転方向通常
			this.settingPlayerRotationForwardImage.SetActive (true);
			this.settingPlayerRotationReverseImage.SetActive (false);
			settingPlayerRotationText.text = CommonData.languageManager.GetTextValue ("Setting.Normal");	//通常
		} else {
			// 回転方向強制
			this.settingPlayerRotationForwardImage.SetActive (false);
			this.settingPlayerRotationReverseImage.SetActive (true);
			settingPlayerRotationText.text = CommonData.languageManager.GetTextValue ("Setting.Reverse");	//強逆
		}
	}

	// ==========
	//	ステージ選択タブクリック処理
	public void OnStage(){
		// The state is read before DisablePanel clears it, and the saved value turns the tab into
		// a toggle. If the panel was open it ends closed, and the camera focus is released.
		bool _panelSwitch = stagePanel.activeSelf;
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		if (_panelSwitch) {
			CommonData.unitPositionIs = false;
		} else {
			CommonData.unitPositionIs = true;
			// The object is looked up by name on every open, so an object named "TeleportFocus"
			// must be present in the scene.
			CommonData.unitPositionTrsf = GameObject.Find ("TeleportFocus").transform;
		}
		this.DisablePanel ();
		stagePanel.SetActive (!_panelSwitch);
		this.RefreshStagePanel ();
		this.RefreshCommonDataPopupPanel ();
	}
	//	ステージ選択クリック処理
	public void OnStageSelect(int stage){
		// stage comes from the button's event argument. CheckStageKind must pass before STAGE_INFO
		// is indexed with it.
		Common.STAGES _stage = (Common.STAGES)stage;
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		if(Common.CheckStageKind (_stage)){
			int _potion = Common.STAGE_INFO [stage].GetNeedPotion ();
			// Both hearts and potions are checked before either is spent. A shortfall leaves all
			// state unchanged and falls through to the refresh, with no message.
			if ((CommonData.CheckUseHeart ()) && (CommonData.CheckUsePotion (_potion))) {
				// InitCommonData resets the run data first. The heart and potions are then spent,
				// the stage and mission are set, and the save is written, all before LoadScene, so
				// the spent resources are stored before the scene changes.
				CommonData.InitCommonData ();
				CommonData.UseHeart ();
				CommonData.DecPotion (_potion);
				CommonData.SetStageCurrent (_stage);
				CommonData.DropMission();
				CommonData.MakeMission (_stage);
				CommonData.WriteSaveFile();
				SceneManager.LoadScene ("Loading");
			}
		}else{
			// The failure message is shown only when the stage number is invalid. A lack of
			// resources is not reported here.
			CommonData.InputMsg (CommonData.languageManager.GetTextValue ("Msg.WrongStageInfo"));	//失敗のメッセージだけど。
		}
		this.RefreshCommonDataPopupPanel ();
	}
	//	ステージガイドエンタークリック処理
	public void OnStageGuideEnter(){
		// _stageNum and _stage must describe the same stage, because the cost is read by index
		// while the current stage is set through the enum.
		int _stageNum = 0;
		Common.STAGES _stage = Common.STAGES.STAGES_MELLOWEEN;	//今は１を決め打ちで。
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		int _potion = Common.STAGE_INFO [_stageNum].GetNeedPotion ();
		// If the heart or potion check fails, nothing happens: the guide stays open and the tabs
		// stay hidden.
		if ((CommonData.CheckUseHeart ()) && (CommonData.CheckUsePotion (_potion))) {
			CommonData.InitCommonData ();
			CommonData.UseHeart ();
			CommonData.DecPotion (_potion);
			CommonData.SetStageCurrent (_stage);
			CommonData.DropMission ();
			CommonData.MakeMission (_stage);
			CommonData.WriteSaveFile ();
			SceneManager.LoadScene ("Loading");
		}
	}
	//	ステージガイドあとでクリック処理
	public void OnStageGuideLate(){
		// Closing the guide restores the tabs hidden by Start. With no panel left open, the
		// refresh then clears the focus and the pet selection.
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.unitPositionIs = false;
		this.EnableTab ();
		this.DisablePanel ();
		this.RefreshCommonDataPopupPanel ();
	}
	//	ステージガイドOKクリック処理(ステージ終了→ガイドへ)
	public void OnStageGuideOk(){
		// Does the same as OnStageGuideLate, so both buttons leave the menu in the same state.
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.unitPositionIs = false;
		this.EnableTab ();
		this.DisablePanel ();
		this.RefreshCommonDataPopupPanel ();
	}
	//	コレクション選択クリック処理
	public void OnCollect(){
		// Unlike the other handlers, this one plays no sound. LoadScene returns normally, so the
		// refresh below still runs in this frame.
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.SetStageCurrent (Common.STAGES.STAGES_COLLECT);
		SceneManager.LoadScene ("Loading");
		this.RefreshCommonDataPopupPanel ();
	}
	//	友達選択タブクリック処理
	public void OnPet(){
		// Uses the same toggle pattern as OnStage. The pet data is cleared on both open and close,
		// so the panel never reopens showing an old pick.
		bool _panelSwitch = petPanel.activeSelf;
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.InitPetData ();
		this.DisablePanel ();
		petPanel.SetActive (!_panelSwitch);
		if (_panelSwitch) {
			CommonData.unitPositionIs = false;
			CommonData.unitPositionTrsf = null;
			CommonData.InitPetData ();
		} else {
			CommonData.unitPositionIs = true;
			// When the panel opens, the camera focus moves to petFocus and RefreshPetPanel draws
			// the pet state that InitPetData has just reset.
			CommonData.unitPositionTrsf = petFocus.transform;
			this.RefreshPetPanel ();
			petFocus.GetComponent<PetFocus> ().RefreshFocus ();
		}
		this.RefreshCommonDataPopupPanel ();
	}
	//	削除クリック処理
	public void OnPetDelete(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		// The sell price is filled in only for a valid animal kind. Otherwise the label keeps its
		// previous text.
		int _kind = CommonData.GetPetKind (CommonData.petNumSelect);
		if (Common.CheckMissionAnimalKind (_kind)) {
			petDeletePriceText.text = "+" + Common.MISSION_ANIMAL_INFO [_kind].GetPrice ().ToString ();
		}
		// Leaves merge mode first, so MouseUpPetMerge stops reacting and the merge panels close
		// before the confirmation appears.
		this.OnPetMergeCancel ();
		petDeletePanel.SetActive (true);
		this.RefreshCommonDataPopupPanel ();
	}
	//	削除確定クリック処理
	public void OnPetDeleteOk(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		// On success, the focus returns to petFocus, merge mode returns to base and petNumSelect
		// is cleared, so the next pick opens as a new one. On failure, the confirmation stays open
		// because RefreshPetPanel, which closes it, is not called.
		if (CommonData.TrashPet (CommonData.petNumSelect)) {
			CommonData.unitPositionIs = true;
			CommonData.unitPositionTrsf = petFocus.transform;
			CommonData.petMergeOrder = Common.PET_MERGE_BASE;
			petFocus.GetComponent<PetFocus> ().RefreshFocus ();
			petNumSelect = Common.COLLECT_PET_NULL;
			this.RefreshPetPanel ();
		}
		this.RefreshCommonDataPopupPanel ();
	}
	//	削除取消クリック処理
	public void OnPetDeleteCancel(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		petDeletePanel.SetActive (false);
		this.RefreshCommonDataPopupPanel ();
	}
	//	パーティー入りクリック処理
	public void OnPetMount(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		// On success, the camera focuses on the selected pet and any merge pick is cleared.
		// RefreshPetPanel runs in either case and swaps the mount and unmount buttons according to
		// CheckPetUse.
		if (CommonData.MountPet (CommonData.petNumSelect)) {
			CommonData.unitPositionIs = true;
			CommonData.unitPositionTrsf = CommonData.petNumSelectTrsf;
			CommonData.petMergeOrder = Common.PET_MERGE_BASE;
			CommonData.InitPetMergeData ();
		}
		this.RefreshPetPanel ();
	}
	//	パーティー外しクリック処理
	public void OnPetUnmount(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		if (CommonData.UnmountPet (CommonData.petNumSelect)) {
			CommonData.unitPositionIs = true;
			CommonData.unitPositionTrsf = CommonData.petNumSelectTrsf;
			CommonData.petMergeOrder = Common.PET_MERGE_BASE;
			CommonData.InitPetMergeData ();
		}
		this.RefreshPetPanel ();
	}
	//	合一化クリック処理
	public void OnPetMerge(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		// Setting PET_MERGE_ITEM switches LateUpdate from MouseUpPet to MouseUpPetMerge, so later
		// picks fill the merge slot instead of replacing the selected pet.
		CommonData.unitPositionIs = true;
		CommonData.unitPositionTrsf = petFocus.transform;
		CommonData.petMergeOrder = Common.PET_MERGE_ITEM;
		petFocus.GetComponent<PetFocus> ().RefreshFocus ();
		// Draws whatever merge pick is current. If there is none, RefreshPetPanelMerge shows the
		// prompt to choose a pet to combine, and the OK button stays hidden.
		this.RefreshPetPanelMerge ();
		petMergeNamePanel.SetActive (true);
		petMergeButton.gameObject.SetActive (false);
		petMergeCancelButton.gameObject.SetActive (true);
		this.RefreshCommonDataPopupPanel ();
	}
	//	合一化OKクリック処理
	public void OnPetMergeOk(){
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		// The level-up effect plays only if MergePet reports success. The merge state is reset in
		// either case.
		if (CommonData.MergePet (CommonData.petNumSelect, CommonData.petNumMerge)) {
			pets.GetComponent<Pets> ().SuccessLevelUp (CommonData.petNumSelect);
		}
		CommonData.unitPositionIs = true;
		CommonData.unitPositionTrsf = CommonData.petNumSelectTrsf;
		CommonData.petMergeOrder = Common.PET_MERGE_BASE;
		CommonData.InitPetMergeData ();
		// Clearing the cached merge number lets the same pet be picked again later as a new merge
		// candidate.
		petNumMerge = Common.COLLECT_PET_NULL;
		petMergeNamePanel.SetActive (false);
		petMergeInfoPanel.SetActive (false);
		petMergeButton.gameObject.SetActive (true);
		petMergeOkButton.gameObject.SetActive (false);
		petMergeCancelButton.gameObject.SetActive (false);
		this.RefreshPetPanel ();
		this.RefreshCommonDataPopupPanel ();
	}
	//	合一化キャンセルクリック処理
	public void OnPetMergeCancel(){
		menuAudioSource.Play ();
		CommonData.mainPlayerLimitDate = Time.time;
		// Returns the focus to the selected pet and the mode to PET_MERGE_BASE, and hides the
		// merge panels. The base pet's panel stays as it was.
		CommonData.unitPositionIs = true;
		CommonData.unitPositionTrsf = CommonData.petNumSelectTrsf;
		CommonData.petMergeOrder = Common.PET_MERGE_BASE;
		CommonData.InitPetMergeData ();
		petNumMerge = Common.COLLECT_PET_NULL;
		petMergeNamePanel.SetActive (false);
		petMergeInfoPanel.SetActive (false);
		petMergeButton.gameObject.SetActive (true);
		petMergeOkButton.gameObject.SetActive (false);
		petMergeCancelButton.gameObject.SetActive (false);
		this.RefreshCommonDataPopupPanel ();
	}
	//	フレンズ選択クリック処理
	public void MouseUpPet(){
		// Acts only when all of these hold: the pet panel is open or no panel is open, merge mode
		// is off, the pick differs from the cached one, the number is in range, the pet is owned
		// and its kind is valid. petNumSelect changes only inside MouseUpPetProc, so a pick that
		// fails these checks is checked again each frame without effect. For example, with 3
		// cached and 5 picked and valid, the body runs and caches 5, and the next frame stops at
		// the comparison.
		if (petPanel.activeSelf || !this.IsPanel())	// フレンズのとき　またはほかのパネルが稼働中ではないとき
			if (CommonData.petMergeOrder == Common.PET_MERGE_BASE)			// 合一化中ではないとき
				if (CommonData.petNumSelect != petNumSelect) {			// 前と異なるフレンズを選択したとき
					if (Common.CheckPetCollectNum (CommonData.petNumSelect)) {	// コレクション番号が正常の時
						if (CommonData.CheckPetEnable (CommonData.petNumSelect)) {	// 所有フレンズのとき
							if (Common.CheckMissionAnimalKind (CommonData.GetPetKind (CommonData.petNumSelect))) {	// ミッション動物の種類のとき
								this.MouseUpPetProc ();	// フレンズ選択クリック処理本体
							}
						}
					}
				}
	}
	//	フレンズ選択クリック処理本体
	private void MouseUpPetProc(){
		// Closes any other panel and restores the tabs, so picking a pet from an idle screen opens
		// the pet panel. RefreshPetPanel reads CommonData directly, so the order relative to
		// caching does not matter.
		this.DisablePanel ();
		this.EnableTab ();
		this.RefreshPetPanel ();
		petPanel.SetActive (true);
		// Caching here is what stops this method from running again next frame for the same pick.
		petNumSelect = CommonData.petNumSelect;
		CommonData.unitPositionIs = true;
		CommonData.unitPositionTrsf = CommonData.petNumSelectTrsf;
		this.RefreshCommonDataPopupPanel ();
	}
	//	フレンズ選択クリック処理間違い
	private void MouseUpPetWrong(){
		petNumSelect = Common.COLLECT_PET_NULL;
		CommonData.InitPetSelectData ();
	}
	//	フレンズ合一クリック処理
	public void MouseUpPetMerge(){
		// Uses the same guard chain as MouseUpPet, but only while merge mode (PET_MERGE_ITEM) is
		// on and with CommonData.petNumMerge against the petNumMerge cache.
		if (petPanel.activeSelf || !this.IsPanel())	// フレンズのとき　またはほかのパネルが稼働中ではないとき
			if (CommonData.petMergeOrder == Common.PET_MERGE_ITEM)			// 合一化中のとき
				if (CommonData.petNumMerge != petNumMerge) {			// 前と異なるフレンズを選択したとき
					if (Common.CheckPetCollectNum (CommonData.petNumMerge)) {	// コレクション番号が正常の時
						if (CommonData.CheckPetEnable (CommonData.petNumMerge)) {	// 所有フレンズのとき
							if (Common.CheckMissionAnimalKind (CommonData.GetPetKind (CommonData.petNumMerge))) {	// ミッション動物の種類のとき
								this.MouseUpPetMergeProc ();	// フレンズ合一クリック処理本体
							}
						}
					}
				}
	}
	//	フレンズ合一クリック処理本体
	private void MouseUpPetMergeProc(){
		// Moves the camera to the merge candidate. The info panel is forced on, although
		// RefreshPetPanelMerge may have hidden it for an invalid pair.
		this.RefreshPetPanelMerge ();
		petMergeInfoPanel.SetActive (true);
		petNumMerge = CommonData.petNumMerge;
		CommonData.unitPositionIs = true;
		CommonData.unitPositionTrsf = CommonData.petNumMergeTrsf;
		this.RefreshCommonDataPopupPanel ();
	}
	//	フレンズ合一クリック処理間違い
	private void MouseUpPetMergeWrong(){
		petNumMerge = Common.COLLECT_PET_NULL;
		CommonData.InitPetMergeData ();
	}
	//	フレンズパネルリフレーシュ
	public void RefreshPetPanel(){
		// Every value is read from CommonData.petNumSelect rather than the cached copy, so this
		// method also works during OnPet before anything has been cached.
		int _kindSelect = CommonData.GetPetKind (CommonData.petNumSelect);
		bool _enableSelect = CommonData.CheckPetEnable (CommonData.petNumSelect);
		bool _useSelect = CommonData.CheckPetUse (CommonData.petNumSelect);
		bool _kindCheckSelect = Common.CheckMissionAnimalKind (_kindSelect);
		// The pet must be owned and of a valid kind before MISSION_ANIMAL_INFO is indexed.
		// Otherwise the selection prompt is shown and every action button is hidden.
		if (_enableSelect && _kindCheckSelect) {
			string _nameString = Common.MISSION_ANIMAL_INFO [_kindSelect].GetName ();
			petSelectNameText.text = CommonData.languageManager.GetTextValue (_nameString);
			petSelectLevelValueText.text = CommonData.GetPetLevel (CommonData.petNumSelect).ToString ();
			petSelectPowerValueText.text = CommonData.GetPetPower (CommonData.petNumSelect).ToString ();
			petSelectHealValueText.text = CommonData.GetPetHeal (CommonData.petNumSelect).ToString ();
			petSelectHealthValueText.text = CommonData.GetPetHealth (CommonData.petNumSelect).ToString ();
			// All three attribute icons are hidden first, and then at most one is shown. An
			// attribute outside the three cases leaves all three hidden.
			petSelectAttributeImageRed.gameObject.SetActive (false);
			petSelectAttributeImageGreen.gameObject.SetActive (false);
			petSelectAttributeImageBlue.gameObject.SetActive (false);
			switch (CommonData.GetPetAttribute (CommonData.petNumSelect)) {
			case Common.ATTRIBUTE.ATTRIBUTE_RED:
				petSelectAttributeImageRed.gameObject.SetActive (true);
				break;
			case Common.ATTRIBUTE.ATTRIBUTE_GREEN:
				petSelectAttributeImageGreen.gameObject.SetActive (true);
				break;
			case Common.ATTRIBUTE.ATTRIBUTE_BLUE:
				petSelectAttributeImageBlue.gameObject.SetActive (true);
				break;
			default:
				break;
			}
			// Also closes the delete and merge sub-panels and resets the merge buttons to their
			// base state. It does not change petMergeOrder, so callers that end merge mode reset
			// it themselves.
			petDeletePanel.SetActive (false);
			petSelectNamePanel.SetActive (true);
			petSelectInfoPanel.SetActive (true);
			petMergeNamePanel.SetActive (false);
			petMergeInfoPanel.SetActive (false);
			petDeleteButton.gameObject.SetActive (true);
			if (_useSelect) {
				petMountButton.gameObject.SetActive (false);
				petUnmountButton.gameObject.SetActive (true);
			} else {
				petMountButton.gameObject.SetActive (true);
				petUnmountButton.gameObject.SetActive (false);
			}
			petMergeButton.gameObject.SetActive (true);
			petMergeOkButton.gameObject.SetActive (false);
			petMergeCancelButton.gameObject.SetActive (false);
		} else {
			petSelectNameText.text = CommonData.languageManager.GetTextValue ("Msg.SelectFriend");
			petDeletePanel.SetActive (false);
			petSelectNamePanel.SetActive (true);
			petSelectInfoPanel.SetActive (false);
			petMergeNamePanel.SetActive (false);
			petMergeInfoPanel.SetActive (false);
			petDeleteButton.gameObject.SetActive (false);
			petMountButton.gameObject.SetActive (false);
			petUnmountButton.gameObject.SetActive (false);
			petMergeButton.gameObject.SetActive (false);
			petMergeOkButton.gameObject.SetActive (false);
			petMergeCancelButton.gameObject.SetActive (false);
		}
	}
	//	フレンズ合一パネルリフレーシュ
	public void RefreshPetPanelMerge(){
		int _kindMerge = CommonData.GetPetKind (CommonData.petNumMerge);
		bool _enableMerge = CommonData.CheckPetEnable (CommonData.petNumMerge);
		bool _kindCheckMerge = Common.CheckMissionAnimalKind (_kindMerge);
		// The merge details appear only if the candidate is owned, of a valid kind, and passes
		// CheckPetMergeNotEqual against the selected pet.
		bool _notEqual = CommonData.CheckPetMergeNotEqual (CommonData.petNumSelect, CommonData.petNumMerge);
		if (_enableMerge && _kindCheckMerge && _notEqual) {
			string _nameString = Common.MISSION_ANIMAL_INFO [_kindMerge].GetName ();
			petMergeNameText.text = CommonData.languageManager.GetTextValue (_nameString);
			petMergeLevelValueText.text = CommonData.GetPetLevel (CommonData.petNumMerge).ToString ();
			petMergePowerValueText.text = CommonData.GetPetPower (CommonData.petNumMerge).ToString ();
			petMergeHealValueText.text = CommonData.GetPetHeal (CommonData.petNumMerge).ToString ();
			petMergeHealthValueText.text = CommonData.GetPetHealth (CommonData.petNumMerge).ToString ();
			petMergePerValueText.text = CommonData.GetPetMergePer (CommonData.petNumMerge).ToString () + "%";
			petMergePotionText.text = CommonData.GetPetMergeUsePotion (CommonData.petNumSelect).ToString ();
			petMergeAttributeImageRed.gameObject.SetActive (false);
			petMergeAttributeImageGreen.gameObject.SetActive (false);
			petMergeAttributeImageBlue.gameObject.SetActive (false);
			switch (CommonData.GetPetAttribute (CommonData.petNumMerge)) {
			case Common.ATTRIBUTE.ATTRIBUTE_RED:
				petMergeAttributeImageRed.gameObject.SetActive (true);
				break;
			case Common.ATTRIBUTE.ATTRIBUTE_GREEN:
				petMergeAttributeImageGreen.gameObject.SetActive (true);
				break;
			case Common.ATTRIBUTE.ATTRIBUTE_BLUE:
				petMergeAttributeImageBlue.gameObject.SetActive (true);
				break;
			default:
				break;
			}
			petMergeNamePanel.SetActive (true);
			petMergeInfoPanel.SetActive (true);
			petDeletePanel.SetActive (false);
			// Only a valid pair shows the OK button, which is the only way to reach MergePet from
			// this panel.
			petMergeOkButton.gameObject.SetActive (true);
		} else {
			petMergeNameText.text = CommonData.languageManager.GetTextValue ("Msg.SelectFriendToCombine");
			petMergeNamePanel.SetActive (true);
			petMergeInfoPanel.SetActive (false);
			petDeletePanel.SetActive (false);
			petMergeOkButton.gameObject.SetActive (false);
			// For an invalid candidate, the focus marker is refreshed in addition to showing the
			// prompt.
			petFocus.GetComponent<PetFocus> ().RefreshFocus ();
		}
	}

	// ==========
	//	ストアタブクリック処理
	public void OnClickStoreTab(){
		// Uses the toggle pattern, and the camera focus is always released.
		bool _panelSwitch = storePanel.activeSelf;
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play();
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.unitPositionIs = false;
		this.DisablePanel ();
		storePanel.SetActive (!_panelSwitch);
		this.RefreshCommonDataPopupPanel ();
	}
	//	ハート補充タブクリック処理
	public void OnClickStoreTabHeart(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play();
		CommonData.mainPlayerLimitDate = Time.time;
		this.DisablePanel ();
		storeBuyHeartPanel.SetActive (true);
		// The name is localized at each open, and the price label is written as a fixed literal.
		storeBuyHeartNameText.text = CommonData.languageManager.GetTextValue ("RefillHeart");
		storeBuyHeartPriceText.text = "50";
		this.RefreshCommonDataPopupPanel ();
	}
	//	ハート補充OKクリック処理
	public void OnClickStoreBuyHeartOK(){
		CommonData.mainPlayerLimitDate = Time.time;
		// The checks run in order: full hearts, then not enough potions, then the purchase itself.
		// Both early returns skip the final refresh, and the heart panel stays open with a
		// message.
		if (CommonData.CheckFullHeart ()) {
			// ハートが満杯のとき
			menuAudioSource.clip = clickSound;
			menuAudioSource.Play();
			CommonData.InputMsg (CommonData.languageManager.GetTextValue ("Msg.HeartIsFull"));	//FULL
			return;
		}else if (!CommonData.CheckUsePotion (Common.HEART_BUY_NEED_POTION)) {
			// ポーションが足りないとき
			menuAudioSource.clip = clickSound;
			menuAudioSource.Play();
			CommonData.InputMsg (CommonData.languageManager.GetTextValue ("Msg.NotEnoughPotions"));	//不足
			return;
		} else {
			// ハート補充できるとき
			if (CommonData.BuyHeart ()) {
				// 買ったとき
				menuAudioSource.clip = heartRefillSound;
				menuAudioSource.Play();
				storeBuyHeartPanel.SetActive (false);
				CommonData.InputMsg (CommonData.languageManager.GetTextValue ("Msg.HeartRefillSuccess"));	//購入
			} else {
				// 買ってないとき
				menuAudioSource.clip = clickSound;
				menuAudioSource.Play();
				CommonData.InputMsg (CommonData.languageManager.GetTextValue ("Msg.HeartRefillFail"));	//中断
			}
		}
		this.RefreshCommonDataPopupPanel ();
	}
	//	ハート補充クリック処理
	public void OnClickStoreBuyHeartCancel(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play();
		CommonData.mainPlayerLimitDate = Time.time;
		// Goes back from the heart dialog to the store list instead of closing the store.
		storePanel.SetActive (true);
		storeBuyHeartPanel.SetActive (false);
		this.RefreshCommonDataPopupPanel ();
	}
	//	ポーション補充タブクリック処理
	public void OnClickStoreTabPotion(int num){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play();
		CommonData.mainPlayerLimitDate = Time.time;
		// num indexes Purchaser.ProductInfoList, so it must be in range. The purchaser panel opens
		// before the purchase request for that product ID is made.
		CommonData.purchaserIsShow = true;
		this.DisablePanel ();
		purchaserPanel.SetActive (true);
		Purchaser.Instance.BuyProductID( Purchaser.ProductInfoList[num].GetProductId() );
		this.RefreshCommonDataPopupPanel ();
	}
	//	ポーション補充クリック処理
	public void OnClickStoreBuyPotionCancel(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play();
		CommonData.mainPlayerLimitDate = Time.time;
		// Reopens the store list and closes the potion dialog.
		storePanel.SetActive (true);
		storeBuyPotionPanel.SetActive (false);
		this.RefreshCommonDataPopupPanel ();
	}

	// ==========
	//	ガイドタブクリック処理
	public void OnGuide(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play();
		CommonData.mainPlayerLimitDate = Time.time;
		this.DisableTab ();
		this.DisablePanel ();
		guidePanel.SetActive (true);
		// Random.Range with int arguments excludes the upper bound, so the index falls in 0..5.
		guideSpeechText.text = this.guideString [Random.Range (0, GUIDE_STRING_KIND_MAX)];
		this.RefreshCommonDataPopupPanel ();
	}
	//	ガイドOKクリック処理
	public void OnGuideOK(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play();
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.unitPositionIs = false;
		this.EnableTab ();
		this.DisablePanel ();
		this.RefreshCommonDataPopupPanel ();
	}

	// ==========
	//	設定タブクリック処理
	public void OnSettingTab(){
		// Uses the toggle pattern. The settings panel is also refreshed when it closes, which has
		// no visible effect.
		bool _panelSwitch = settingPanel.activeSelf;
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play();
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.unitPositionIs = false;
		this.DisablePanel ();
		settingPanel.SetActive( ! _panelSwitch );
		this.RefreshSettingPanel ();
		this.RefreshCommonDataPopupPanel ();
	}
	//	回転方向クリック処理
	public void OnSettingPlayerRotation(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play();
		CommonData.mainPlayerLimitDate = Time.time;
		// Flips the stored setting, then redraws the images and label to match it.
		CommonData.SetSettingRotation (! CommonData.GetSettingRotation());
		this.RefreshSettingPanel ();
		this.RefreshCommonDataPopupPanel ();
	}
	
	// ==========
	//	終了タブクリック処理
	public void OnQuit(){
		// Does not toggle: quitPanel is set active on every call, even if it is already open.
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play();
		CommonData.mainPlayerLimitDate = Time.time;
		CommonData.unitPositionIs = false;
		this.DisablePanel ();
		quitPanel.SetActive (true);
		this.RefreshCommonDataPopupPanel ();
	}
	//	終了確定クリック処理
	public void OnQuitOk(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		// The panel is closed and the popup state refreshed before Application.Quit, so the menu
		// is consistent where Quit has no effect, such as in the Unity Editor.
		quitPanel.SetActive (false);
		this.RefreshCommonDataPopupPanel ();
		Application.Quit ();
	}
	//	終了取消クリック処理
	public void OnQuitCancel(){
		menuAudioSource.clip = clickSound;
		menuAudioSource.Play ();
		// Closes only the quit dialog. Because DisablePanel ran in OnQuit, no other panel is open
		// afterwards.
		quitPanel.SetActive (false);
		this.RefreshCommonDataPopupPanel ();
	}
}
