/*
 * Keeps the game's shared state in static fields and owns the encrypted save file that stores
 * stages, hearts, potions, pets and furniture. CreatePersistentData must run before the
 * save-backed methods: it builds the MaterialInfo and TimeInfo objects, works out the platform
 * file path, and then either reads the existing file or writes a seeded default and reads that
 * back, with InitVersion updating old saves. Most mutators change saveData and then call
 * WriteSaveFile, which turns it into JSON, encrypts it through CommonAES and overwrites the whole
 * file. As a component, Start resets per-session state, LateUpdate refreshes time and refills
 * hearts every frame, and resuming from a pause reloads the Start scene after a large clock jump.
 * Messages for the player go into a fixed ring of slots through InputMsg, mostly as localised text
 * from languageManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using SmartLocalization;

//----------クラス-----
//↓必要ならmonobehabiorに継承
//　Class-override
public class CommonData :MonoBehaviour {
	
	//----------変数----
	//動物選択・合体のトランスフォーム
	public static Transform petNumSelectTrsf;
	/// <summary>
	/// Transform of the pet picked as the merge partner; InitPetData and InitPetMergeData clear it
	/// together with petNumMerge.
	/// </summary>
	public static Transform petNumMergeTrsf;
	//ユニットの位置
	public static Transform unitPositionTrsf;
	//ステージの再開位置
	public static Vector3 stageRestPlaceVec;
	
	//セーブファイル
	public static string persistentPath = null;
	/// <summary>
	/// Base file name that CreatePersistentPath appends to the platform folder; BackupSaveFile adds
	/// the save's version text after the full path.
	/// </summary>
	public static string safeFileName = "savefile";
	/// <summary>
	/// Seed data, written only when no save file exists yet; the file is then read back into
	/// saveData, so defData is never the live save.
	/// </summary>
	public static MaterialInfo defData = null;
	/// <summary>
	/// Live save, replaced as a whole by ReadSaveFile. Many getters fall back to a default when it
	/// is null, but several mutators use it directly and need CreatePersistentData to have run
	/// first.
	/// </summary>
	public static MaterialInfo saveData = null;
	//時間
	public static TimeInfo timeInfo = null;
	/// <summary>
	/// Offset added to the local timestamp whenever heart charge times are stored or compared, so
	/// they are measured on the adjusted clock rather than the raw device clock.
	/// </summary>
	public static double timeInfoDiffDate = 0d;
	/// <summary>
	/// UpdateFillHeart refills hearts only while this is above zero.
	/// </summary>
	public static double timeInfoTimestamp = 0d;
	/// <summary>
	/// Local timestamp from the most recent LateUpdate; OnApplicationPause compares the current
	/// time with it on resume.
	/// </summary>
	public static double timeLocalLastTimestamp = 0d;
	//メッセージ
	public static bool[] msgIsMsg = new bool[Common.MSG_MAX];
	public static string[] msgString = new string[Common.MSG_MAX];
	/// <summary>
	/// Time.time at the moment InputMsg wrote the slot.
	/// </summary>
	public static float[] msgStartTime = new float[Common.MSG_MAX];
	public static float[] msgDiffTime = new float[Common.MSG_MAX];
	/// <summary>
	/// Next slot InputMsg writes; it wraps to 0 after the last slot, so the oldest message is
	/// overwritten first.
	/// </summary>
	public static int msgOrder = 0;
	//ステージガイド
	public static bool stageIsGuide = false;
	//動物
	public static int petMergeOrder = 0;
	/// <summary>
	/// Index into the pet collection, or COLLECT_PET_NULL while nothing is selected.
	/// </summary>
	public static int petNumSelect = Common.COLLECT_PET_NULL;
	public static int petNumMerge = Common.COLLECT_PET_NULL;
	//購入画面
	public static bool purchaserIsShow = false;
	//ミッション
	public static bool missionRequestEnable = false;
	/// <summary>
	/// The request, complete and progress flags are not changed by any method shown here.
	/// </summary>
	public static bool missionCompleteEnable = false;
	public static bool missionProgressEnable = false;
	/// <summary>
	/// Set by MakeMission and cleared by ClearMission and DropMission; CheckMissionClear fails
	/// while it is false.
	/// </summary>
	public static bool missionExists = false;
	/// <summary>
	/// MakeMission sets this together with missionExists; AllowMission can turn it back on only
	/// while a mission exists.
	/// </summary>
	public static bool missionAllow = false;
	/// <summary>
	/// Only DropMission resets this in the code shown.
	/// </summary>
	public static bool missionCrash = false;
	/// <summary>
	/// -1 means no mission animal; GetMissionAnimalKind reports MISSION_ANIMAL_MIN for that case.
	/// </summary>
	public static int missionAnimalKind = -1;
	/// <summary>
	/// DropMission restores this default and the matching name below.
	/// </summary>
	public static Common.FRUITS missionFruitKind = Common.FRUITS.APPLE;
	/// <summary>
	/// Holds the upper-case name from GetFruitName once MakeMission runs; the default differs in
	/// case.
	/// </summary>
	public static string missionFruitName = "Apple";
	/// <summary>
	/// Number of fruits the mission asks for; ClearMission also adds this number to saveData.point.
	/// </summary>
	public static int missionCnt = 0;
	//パーツ
	public static int[] partIdx = new int[CommonAES.PART_IDX_MAX];
	//ユニット
	public static int unitState = Common.STATE_IDLE;
	/// <summary>
	/// Signed movement power around the rest value MOVE_POWER_HEIGHT_ZERO; the Inc and Dec methods
	/// first snap it back to rest before moving to the other side.
	/// </summary>
	public static float heightPower = Common.MOVE_POWER_HEIGHT_ZERO;
	/// <summary>
	/// Time.time of the last ShockHeightPower; IsEnableHeightPower refuses input for one second
	/// after it.
	/// </summary>
	public static double heightPowerPause = 0d;
	/// <summary>
	/// While true, IsEnableHeightPower returns false.
	/// </summary>
	public static bool popupPanel = false;
	/// <summary>
	/// Goes with unitPositionTrsf; InitCommonData resets both to the unset state.
	/// </summary>
	public static bool unitPositionIs = false;
	public static int[] playerFruitCount = new int[Common.FRUIT_KIND_MAX];
	//イントロ
	public static Common.INTROSTATE introState = Common.INTROSTATE.INTROSTATE_NON;
	/// <summary>
	/// Time.time when SetIntroState last changed introState.
	/// </summary>
	public static double printTime = 0d;
	//ステージ
	public static bool stageDie = false;
	/// <summary>
	/// Reset together with stageDie and stageContinue by InitCommonData and ContinueStage.
	/// </summary>
	public static bool stageEnd = false;
	public static bool stageContinue = false;
	/// <summary>
	/// Kept in step with stageCurrentEnum by SetStageCurrent; GetStageCurrentName recomputes the
	/// name from the enum instead of reading this.
	/// </summary>
	public static string stageCurrentName = string.Empty;
	/// <summary>
	/// STAGES_NON until SetStageCurrent accepts a value; UseHeart and UpdateEnergy branch on it.
	/// </summary>
	public static Common.STAGES stageCurrentEnum = Common.STAGES.STAGES_NON;
	//エネルギー
	public static float energy = Common.ENERGY_MAX;
	/// <summary>
	/// Reset to false by InitCommonData.
	/// </summary>
	public static bool energyBreak = false;
	/// <summary>
	/// Time.time reference; UpdateEnergy adds energy instead of draining it until two seconds after
	/// this value.
	/// </summary>
	public static float energyRecoveryDate = 0f;
	//天気
	public static int rainType = Common.RAIN_TYPE_NORMAL;
	/// <summary>
	/// Reset to 0 whenever a mission is cleared or dropped.
	/// </summary>
	public static double questNullTime = 0d;
	//家
	public static bool houseBuildShow = true;
	/// <summary>
	/// Starts as the 2x2 house type.
	/// </summary>
	public static int houseNum = Common.HOUSE_2X2;
	//収穫品
	public static int[] mapFruitCount = new int[Common.FRUIT_KIND_MAX];
	/// <summary>
	/// Carried fruit per kind, indexed by (int)Common.FRUITS; CheckMissionClear reads it and
	/// ClearMission spends from it.
	/// </summary>
	public static int[] fruitCount = new int[Common.FRUIT_KIND_MAX];
	//多言語
	public static LanguageManager languageManager = LanguageManager.Instance;
	/// <summary>
	/// IsEnableHeightPower refuses input until 0.3 seconds after this Time.time.
	/// </summary>
	public static float mainPlayerLimitDate = 0f;
	
	//----------メソッド----
	//Monobehabior--------
	void Start () {
        //コモンデータの初期化
        InitCommonData();
    }
	
	void Update () {
    }
	
	/// <summary>
	/// Runs after every Update in the frame, so the last timestamp is current and heart refills are
	/// checked once per frame.
	/// </summary>
	void LateUpdate() {
        //時間更新
        UpdateTime();
        //ハート満タンにする
        UpdateFillHeart();
	}
	
    //一時停止
    void OnApplicationPause(bool pauseStatus) {
        //一時停止終了のときタイムスタンプをチェック
        if (pauseStatus == false) {
            // Resuming compares the clock with the last LateUpdate time in both directions.
            // Example: last 1000, now 1200 gives 1180 < 1200 and reloads Start; now 810 gives 820
            // > 810 and reloads too; now 1100 is inside the window and play continues.
            if (timeLocalLastTimestamp + 180.0 < Common.GetTimestampLocal()) {
                //タイムスタンプが180秒以上未来になっていると再起動;
                SceneManager.LoadScene("Start");
            } else if (timeLocalLastTimestamp - 180.0 > Common.GetTimestampLocal()) {
                //タイムスタンプが180秒以上過去になって裸と再起動;
                SceneManager.LoadScene("Start");
            }
        }
    }
	
	//Static--------
	//コモンデータの初期化
	public static void InitCommonData() {
        //ユニットの状態--歩き、持ち上がり、落ちている、アニメーション中、なし
        unitState = Common.STATE_IDLE;
        //ユニットの移動パワー値
        heightPower = Common.MOVE_POWER_HEIGHT_ZERO;
        // Resets per-session values only; saveData, mission fields, messages and parts are not
        // touched here.
        heightPowerPause = 0;
        //各種パネルやダイアログ表示中
        popupPanel = false;
        //撮影車が未設定
        unitPositionIs = false;
        // A false flag and a null transform together form the unset unit position.
        unitPositionTrsf = null;
        //アニマル初期化
        InitPetData();
        //イントロステータスの初期化
        introState = Common.INTROSTATE.INTROSTATE_NON;
        //ステージ
        stageDie = false;
        // Clears all three stage outcome flags, so a new session starts with no death, end or
        // continue pending.
        stageEnd = false;
        stageContinue = false;
        // The restart point goes back to the origin.
        stageRestPlaceVec = new Vector3(0.0f, 0.0f, 0.0f);
        //収穫品の初期化
        ResetFruitCount();
        // Both the carried and the on-map fruit counts are zeroed, so harvests do not outlive
        // InitCommonData.
        ResetMapFruitCount();
        //エネルギー
        energy = Common.ENERGY_MAX;
        // Energy starts full and not broken, with no recovery window running.
        energyBreak = false;
        energyRecoveryDate = 0;
        //天気
        rainType = Common.RAIN_TYPE_NORMAL;
    }
	
	//バージョン毎の初期化
	public static void InitVersion() {
        //バージョンが０００
        if (saveData != null && saveData.verMajor == 0 && saveData.verMinor == 0 && saveData.verModify == 0 && saveData.verBuild == 0) {
            BackupSaveFile();
            saveData.verMajor = 1;
            // A save with no pets gets two pets of kind 0, the same pair a new save is seeded
            // with.
            if (GetPetCnt() <= 0) {
                //動物が１匹もいない（初期化時に読み込む）
                saveData.AddPet(0);
                saveData.AddPet(0);
            }
            // Stores the updated version before the next check runs.
            WriteSaveFile();
        }
        //バージョンが１００
        if (saveData != null && saveData.verMajor == 1 && saveData.verMinor == 0 && saveData.verModify == 0 && saveData.verBuild == 0) {
            // Backup is written before the version fields change, so its file name carries the old
            // version.
            BackupSaveFile();
            saveData.verModify = 1;
            WriteSaveFile();
        }
    }
	
	//動物のデータを初期化
    public static void InitPetData() {
        // Merge order goes back to PET_MERGE_BASE, and both the selection and merge picks are
        // cleared.
        petMergeOrder = Common.PET_MERGE_BASE;
        petNumSelect = Common.COLLECT_PET_NULL;
        petNumSelectTrsf = null;
        petNumMerge = Common.COLLECT_PET_NULL;
        petNumMergeTrsf = null;
    }
    //動物選択データの初期化
    public static void InitPetSelectData() {
        // Clears the selected pet only; any merge pick stays.
        petNumSelect = Common.COLLECT_PET_NULL;
        petNumSelectTrsf = null;
    }
    //動物合体データの初期化
    public static void InitPetMergeData() {
        // Clears the merge pick only; any selection stays.
        petNumMerge = Common.COLLECT_PET_NULL;
        petNumMergeTrsf = null;
    }
    
    //イントロステージを変更
    public static void SetIntroState(Common.INTROSTATE state) {
        // Calls with the current state do nothing, so printTime and the input pause are set only
        // on a real change.
        if (introState != state) {
            introState = state;
            printTime = Time.time;
            // Zeroes movement power and starts the one-second input block checked by
            // IsEnableHeightPower.
            ShockHeightPower();
        }
    }
    
    //ステージを更新
    public static void SetStage(Common.STAGES stage) {
        // Only raises the reached stage. Example: with saveData.stage at 3, SetStage(2) does
        // nothing, while SetStage(5) stores 5 and saves; stages failing CheckStageKind are
        // ignored.
        if (Common.CheckStageKind(stage) && saveData.stage < (int)stage) {
            saveData.stage = (int)stage;
            WriteSaveFile();
        }
    }
    //現在のステージを取得
    public static Common.STAGES GetStage() {
        // Casts the stored number straight back to the enum without checking it.
        return (Common.STAGES)saveData.stage;
    }
    
    //ステージからやり直し
    public static void ContinueStage() {
        // Clears the death and end flags, refills energy and returns the unit to idle before a
        // heart is spent.
        stageContinue = true;
        stageDie = false;
        stageEnd = false;
        energy = Common.ENERGY_MAX;
        unitState = Common.STATE_IDLE;
        // UseHeart writes the save itself when it spends a heart; the write below runs whether or
        // not a heart was spent.
        UseHeart();
        WriteSaveFile();
        InputMsg(languageManager.GetTextValue("Msg.RestartFromTheCheckpoint"));
    }
    
    //現在進行中のステージを設定
    public static void SetStageCurrent(Common.STAGES num) {
        // Values outside CheckStageKindInclude leave both the name and the enum untouched.
        if (Common.CheckStageKindInclude(num)) {
            stageCurrentName = Common.GetStageKindName(num);
            stageCurrentEnum = num;
        }
    }
    //現在進行中のステージネームを取得
    public static string GetStageCurrentName() {
        // Name is rebuilt from the enum on every call.
        if (Common.CheckStageKindInclude(stageCurrentEnum)) {
            return Common.GetStageKindName(stageCurrentEnum);
        } else {
            // Fixed text used while no valid stage is current.
            return "none";
        }
    }
    //現在進行中のステージを取得
    public static Common.STAGES GetStageCurrentNum() {
        // STAGES_NON until SetStageCurrent accepts a stage.
        return stageCurrentEnum;
    }
    
    //ステージを解除チェック
    public static bool IsStageOpen(Common.STAGES stage) {
        //ために達していればtrue
        if (saveData.stage >= (int)stage) {
            // A stage counts as open once the reached stage is at or past it; with stage 3 stored,
            // stages 0 through 3 are open.
            return true;
        } else {
            return false;
        }
    }
    
    //ステージ戦が勝利したら
    public static void WinStageBattle(Common.STAGES stage, int animalKind) {
        if (Common.CheckStageKind(stage) && Common.CheckMissionAnimalKind(animalKind)) {
            // A win raises the stage's battle count within 0 and BATTLE_LEVEL_MAX and adds the
            // beaten animal kind as a pet. PickPet may refuse when the collection is full; the
            // count still rises and is saved.
            saveData.stageBattle[(int)stage] = Common.safeDataIntInc(saveData.stageBattle[(int)stage], 0, Common.BATTLE_LEVEL_MAX, 1);
            PickPet(animalKind);
            WriteSaveFile();
        }
    }
    
    //ステージ戦が敗北
    public static void LoseStageBattle(Common.STAGES stage) {
        if (Common.CheckStageKind(stage)) {
            // A loss lowers the count with the same bounds; this method writes no file, so the
            // change is stored by the next save.
            saveData.stageBattle[(int)stage] = Common.safeDataIntDec(saveData.stageBattle[(int)stage], 0, Common.BATTLE_LEVEL_MAX, 1);
        }
    }
    
    //ステージのレベル
    public static int GetStageBattleLevel(Common.STAGES stage) {
        // Level shown is the stored win count plus one, so a stored 0 reads as level 1; invalid
        // stages also read as 1.
        if (Common.CheckStageKind(stage)) {
            //勝って今いるのを含んでいるので＋１
            return (saveData.stageBattle[(int)stage] + 1);
        } else {
            return 1;
        }
    }
    
    //プレーヤー立ち上がり設定
    public static bool GetSettingRotation() {
        // Reads the rotation setting, with false while no save is loaded.
        if (saveData != null) {
            return saveData.settingRotation;
        } else {
            return false;
        }
    }
    public static void SetSettingRotation(bool enable) {
        if (saveData != null) {
            // Without a loaded save the setting is not kept anywhere.
            saveData.settingRotation = enable;
            WriteSaveFile();
        }
    }
    
    //ユニット移動パワーを増加
    public static void IncHeightPower() {
        // Power at or above rest grows by MOVE_POWER_HEIGHT_INC within MIN and MAX; power below
        // rest jumps straight to rest, so reversing direction takes one call to reach zero first.
        if (heightPower >= Common.MOVE_POWER_HEIGHT_ZERO) {
            heightPower = Common.safeDataFloatInc(heightPower, Common.MOVE_POWER_HEIGHT_MIN, Common.MOVE_POWER_HEIGHT_MAX, Common.MOVE_POWER_HEIGHT_INC);
        } else {
            heightPower = Common.MOVE_POWER_HEIGHT_ZERO;
        }
    }
    //ゼロを減少
    public static void DecHeightPower() {
        // Mirror of IncHeightPower: power at or below rest falls by the same step, power above
        // rest jumps to rest.
        if (heightPower <= Common.MOVE_POWER_HEIGHT_ZERO) {
            heightPower = Common.safeDataFloatDec(heightPower, Common.MOVE_POWER_HEIGHT_MIN, Common.MOVE_POWER_HEIGHT_MAX, Common.MOVE_POWER_HEIGHT_INC);
        } else {
            heightPower = Common.MOVE_POWER_HEIGHT_ZERO;
        }
    }
    //ゼロにする
    public static void ZeroHeightPower() {
        // Sets rest power without starting the input pause, unlike ShockHeightPower.
        heightPower = Common.MOVE_POWER_HEIGHT_ZERO;
    }
    //自動でゼロに戻る
    public static void RecoveryHeightPower() {
        // Moves power back toward rest by MOVE_POWER_HEIGHT_DEC times the frame time. The bounds
        // passed are ZERO and MAX when positive and MIN and ZERO when negative, so one step never
        // crosses rest.
        if (heightPower > Common.MOVE_POWER_HEIGHT_ZERO) {
            heightPower = Common.safeDataFloatDec(heightPower, Common.MOVE_POWER_HEIGHT_ZERO, Common.MOVE_POWER_HEIGHT_MAX, Common.MOVE_POWER_HEIGHT_DEC * Time.deltaTime);
        } else if (heightPower < Common.MOVE_POWER_HEIGHT_ZERO) {
            heightPower = Common.safeDataFloatInc(heightPower, Common.MOVE_POWER_HEIGHT_MIN, Common.MOVE_POWER_HEIGHT_ZERO, Common.MOVE_POWER_HEIGHT_DEC * Time.deltaTime);
        }
        //WALK状態以外なら全力に持ち上げられるとWALKに
        if (heightPower != Common.MOVE_POWER_HEIGHT_ZERO) {
            // While power is off rest, the character is pushed into STATE_WALK each time this
            // runs.
            CharacterAni.ModifyState(Common.STATE_WALK);
        }
    }
    //振動でゼロに戻す
    public static void ShockHeightPower() {
        // Zeroes power and records the time, so IsEnableHeightPower refuses input for the next
        // second.
        heightPower = Common.MOVE_POWER_HEIGHT_ZERO;
        heightPowerPause = Time.time;
    }
    //さわれるか確認
    public static bool IsEnableHeightPower() {
        //掴み中は効かない
        if (unitState == Common.STATE_HOLD || unitState == Common.STATE_FALL || unitState == Common.STATE_NULL || popupPanel || heightPowerPause + 1.0 > Time.time || mainPlayerLimitDate + 0.3f > Time.time) {
            // Input is refused while holding, falling or in the null state, while a panel is up,
            // within 1 second of a shock, or within 0.3 seconds of mainPlayerLimitDate.
            return false;
        } else {
            return true;
        }
    }
    //天候エネルギー更新
    public static void UpdateEnergy() {
        //ステージ中とイントロ以外は全部回復（ステージと密接に関係する）
        if (Common.CheckStageKind(GetStageCurrentNum()) || GetStageCurrentNum() == Common.STAGES.STAGES_INTRO) {
            //降りて回復中
            if (energyRecoveryDate + 2.0f > Time.time && energy > 0) {
                //通常の雨ダメージがはいる
                energy = Common.safeDataFloatInc(energy, Common.ENERGY_MIN, Common.ENERGY_MAX, Common.RAIN_DAMAGE_NORMAL);
            } else {
                //雨ダメージ
                energy = Common.safeDataFloatDec(energy, Common.ENERGY_MIN, Common.ENERGY_MAX, RainDamage() * Time.deltaTime);
            }
        } else {
            //エネルギーMAX
            energy = Common.ENERGY_MAX;
        }
    }
    
    //天候設定
    public static void SetRainType(int type) {
        // No check on the value; RainDamage and RainColor fall back to the normal values for
        // unknown types.
        rainType = type;
    }
    //雨ダメージ
    public static float RainDamage() {
        // Maps the three known rain types to their damage; anything else gets normal damage.
        if (rainType == Common.RAIN_TYPE_NORMAL) {
            return Common.RAIN_DAMAGE_NORMAL;
        } else if (rainType == Common.RAIN_TYPE_ACIDIC) {
            return Common.RAIN_DAMAGE_ACIDIC;
        } else if (rainType == Common.RAIN_TYPE_POISON) {
            return Common.RAIN_DAMAGE_POISON;
        } else {
            return Common.RAIN_DAMAGE_NORMAL;
        }
    }
    //雨の色
    public static Color RainColor() {
        // Same mapping as RainDamage, returning the colour for each rain type.
        if (rainType == Common.RAIN_TYPE_NORMAL) {
            return Common.RAIN_COLOR_NORMAL;
        } else if (rainType == Common.RAIN_TYPE_ACIDIC) {
            return Common.RAIN_COLOR_ACIDIC;
        } else if (rainType == Common.RAIN_TYPE_POISON) {
            return Common.RAIN_COLOR_POISON;
        } else {
            return Common.RAIN_COLOR_NORMAL;
        }
    }

    //セーブデータ読み込み
	//PlayerPrefsはAESが無いのと、アプリ削除無しで改ざん出来るため上書き不可状態にする
    public static void CreatePersistentData() {
        //ミドルでクラスを作る
        CreatePersistentClass();
        //ファイルパスを作成
        CreatePersistentPath();
        //ファイルを探して存在しなければ作る
        CreatePersistentFile();
    }
    //初期データクラス作成
    public static void CreatePersistentClass() {
        // Creates only the objects still missing, so repeated calls keep what is already loaded.
        if (defData == null) {
            defData = new MaterialInfo();
        }
        if (saveData == null) {
            saveData = new MaterialInfo();
        }
        if (timeInfo == null) {
            timeInfo = new TimeInfo();
        }
    }
    //セーブファイルパス作成
    public static void CreatePersistentPath() {
        // Path is built once; later calls keep the first result.
        if (persistentPath == null) {
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                //iPhone実機
                persistentPath = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
                persistentPath = persistentPath.Substring(0, persistentPath.LastIndexOf('/'));
                persistentPath = persistentPath + "/Documents";
                persistentPath = persistentPath + "/" + safeFileName;
            } else if (Application.platform == RuntimePlatform.Android) {
                //Android実機
                persistentPath = Application.persistentDataPath;
                // The file sits one folder above persistentDataPath. Example: "/a/b/files" becomes
                // "/a/b/savefile".
                persistentPath = persistentPath.Substring(0, persistentPath.LastIndexOf('/'));
                persistentPath = persistentPath + "/" + safeFileName;
            } else {
                //エディタ
                persistentPath = Application.dataPath;
                // In the editor the file sits beside the data folder. Example: "/proj/Assets"
                // becomes "/proj/savefile".
                persistentPath = persistentPath.Substring(0, persistentPath.LastIndexOf('/'));
                persistentPath = persistentPath + "/" + safeFileName;
            }
        }
    }
    //初期データファイル作成
    public static void CreatePersistentFile() {
        //ファイルが存在するか
        if (File.Exists(persistentPath)) {
            //セーブデータ読み込み
            ReadSaveFile();
        } else {
            //はじめの作業を行って初期データファイル作成
            defData.AddFurniture(27);   //家具27番
            // A fresh save is seeded with furniture kind 27 and two pets of kind 0.
            defData.AddPet(0);          //デフォルイルカ
            defData.AddPet(0);          //デフォネズミ
            // The seed is written first and then read back, so saveData comes from the file in
            // both branches.
            WriteDefFile();
            //セーブデータ読み込み
            ReadSaveFile();
        }
    }
    
    //初期データファイル書き込み
    public static void WriteDefFile() {
        //JsonUtilityでjson文字列に
        string str = JsonUtility.ToJson(defData);
        //string型にしてstringBuilderに
        System.Text.StringBuilder sb = new System.Text.StringBuilder(str.ToString());
        // Encrypts the JSON with the value from CommonAES.AESExam() and replaces the whole file at
        // persistentPath.
        if (sb.Length > 0) {
            //暗号化する
            sb = new System.Text.StringBuilder(CommonAES.AESEncrypt256(sb.ToString(), CommonAES.AESExam()));
            //ファイル書き込み
            File.WriteAllText(persistentPath, sb.ToString());
        }
    }
    
    //セーブデータファイル書き込み
    public static void WriteSaveFile() {
        //JsonUtilityでjson文字列に
        string str = JsonUtility.ToJson(saveData);
        //string型にしてstringBuilderに
        System.Text.StringBuilder sb = new System.Text.StringBuilder(str.ToString());
        // Same encrypted JSON as WriteDefFile, but nothing is written while saveData.stage is -1
        // or lower.
        if (sb.Length > 0 && saveData.stage > -1) {
            //暗号化する
            sb = new System.Text.StringBuilder (CommonAES.AESEncrypt256(sb.ToString(), CommonAES.AESExam()));
            //ファイル書き込み
            File.WriteAllText(persistentPath, sb.ToString());
        }
    }
    
    //セーブデータファイル書き込み
    public static void BackupSaveFile() {
        //JsonUtilityでjson文字列に
        string str = JsonUtility.ToJson(saveData);
        //string型にしてstringBuilderに
        System.Text.StringBuilder sb = new System.Text.StringBuilder(str.ToString());
        // Writes the encrypted save to persistentPath plus the save's version text, leaving the
        // main file untouched.
        if (sb.Length > 0 && saveData.stage > -1) {
            //暗号化する
            sb = new System.Text.StringBuilder (CommonAES.AESEncrypt256(sb.ToString(), CommonAES.AESExam()));
            //ファイル書き込み
            File.WriteAllText(persistentPath + saveData.GetVersion(), sb.ToString());
        }
    }
    
    //セーブデータファイル読み込み
    public static void ReadSaveFile () {
        //ファイル読み込み
        string encrypted = File.ReadAllText(persistentPath);
        // An empty file leaves saveData as it was and skips the version update.
        if (encrypted.Length > 0) {
            string json = CommonAES.AESDecrypt256(encrypted, CommonAES.AESExam());
            // Replaces the whole save object with the decrypted JSON; InitVersion then runs on the
            // new object.
            saveData = JsonUtility.FromJson<MaterialInfo>(json.ToString());
            //バージョンのチェック-バージョン毎の初期化
            InitVersion();
        }
    }
	
	//パーツ-----------------------------
	//パーツをセットする
	public static void MakePart() {
		//パーツを読み込む
		LoadPart();
        //パーツが保存されていないのでRANDOMでPLAYERPREFSに保存
        if (CheckPart() == false && PlayerPrefs.GetInt("part_enable") == 0) {
			// Random.Range with int arguments excludes the upper bound, so each part gets a value
			// from 1 to PART_STR_MAX minus 1 and passes CheckPart's check for values above zero.
			PlayerPrefs.SetInt("part0", UnityEngine.Random.Range(1, CommonAES.PART_STR_MAX));
			PlayerPrefs.SetInt("part1", UnityEngine.Random.Range(1, CommonAES.PART_STR_MAX));
			PlayerPrefs.SetInt("part2", UnityEngine.Random.Range(1, CommonAES.PART_STR_MAX));
			PlayerPrefs.SetInt("part3", UnityEngine.Random.Range(1, CommonAES.PART_STR_MAX));
			PlayerPrefs.SetInt("part4", UnityEngine.Random.Range(1, CommonAES.PART_STR_MAX));
			PlayerPrefs.SetInt("part5", UnityEngine.Random.Range(1, CommonAES.PART_STR_MAX));
			PlayerPrefs.SetInt("part6", UnityEngine.Random.Range(1, CommonAES.PART_STR_MAX));
			PlayerPrefs.SetInt("part7", UnityEngine.Random.Range(1, CommonAES.PART_STR_MAX));
			PlayerPrefs.SetInt("part8", UnityEngine.Random.Range(1, CommonAES.PART_STR_MAX));
			PlayerPrefs.SetInt("part9", UnityEngine.Random.Range(1, CommonAES.PART_STR_MAX));
			// Once this flag is set, values are never generated again, even if CheckPart later
			// fails.
			PlayerPrefs.SetInt("part_enable", 1);
			//パーツを読み込む
			LoadPart();
		}
	}
	
	//パーツを読み込む
	public static void LoadPart() {
		// Keys that were never set read as 0, which CheckPart treats as not yet generated.
		partIdx[0] = PlayerPrefs.GetInt("part0");
		partIdx[1] = PlayerPrefs.GetInt("part1");
		partIdx[2] = PlayerPrefs.GetInt("part2");
		partIdx[3] = PlayerPrefs.GetInt("part3");
		partIdx[4] = PlayerPrefs.GetInt("part4");
		partIdx[5] = PlayerPrefs.GetInt("part5");
		partIdx[6] = PlayerPrefs.GetInt("part6");
		partIdx[7] = PlayerPrefs.GetInt("part7");
		partIdx[8] = PlayerPrefs.GetInt("part8");
		partIdx[9] = PlayerPrefs.GetInt("part9");
	}
	
	//パーツチェック
	public static bool CheckPart() {
		// True only when all ten loaded parts are above zero.
		if (partIdx[0] > 0 && partIdx[1] > 0 && partIdx[2] > 0 && partIdx[3] > 0 && partIdx[4] > 0 && partIdx[5] > 0 && partIdx[6] > 0 && partIdx[7] > 0 && partIdx[8] > 0 && partIdx[9] > 0) {
			return true;
		} else {
			return false;
		}
	}
	
	//パーツレンジチェック
	public static bool CheckPartRange(int idx) {
		// Valid indices run from 0 up to PART_IDX_MAX minus 1.
		if (0 <= idx && idx < CommonAES.PART_IDX_MAX) {
			return true;
		} else {
			return false;
		}
	}
	
	//パーツ番号取得
	public static int GetPart(int idx) {
		// Out-of-range indices give 0, the same value as an ungenerated part.
		if (CheckPartRange(idx) == true) {
			return partIdx[idx];
		} else {
			return 0;
		}
	}
	
    //時間
    //時間を更新
    public static void UpdateTime() {
        //サーバに時間取得
        if (timeInfo.GetResultCode() == 0 || timeInfo.GetServerTimestamp() == 0) {
            //時間を取得
            CommonWWW.Instance().GetTimePost();
        }
        //最終のタイムスタンプを更新
        timeLocalLastTimestamp = Common.GetTimestampLocal();
    }
    
    //ハートの回復時間を取得
    public static double RestHeartChargeTime() {
        //セーブしてある充電時間 - 前回との時間差 - ローカルタイム + 充電時間の基礎時間
        return saveData.heartChargeTimestamp - timeInfoDiffDate - Common.GetTimestampLocal() + Common.HEART_CHARGE_TIME;
    }
    
    //ハートの回復時間を初期化
    public static void RestHeartChargeTimeInit() {
        //ローカルタイム + 前回との時間差
        saveData.heartChargeTimestamp = Common.GetTimestampLocal() + timeInfoDiffDate;
    }
    
	//メッセージ----------------
	//メッセージを入力
	public static void InputMsg(string msg) {
		// The slot is clamped into 0 to MSG_MAX minus 1 before use. Example: with MSG_MAX 5 and
		// msgOrder 4, slot 4 is written and msgOrder wraps to 0.
		int slot = Common.safeDataInt(msgOrder, 0, Common.MSG_MAX - 1);
		msgIsMsg[slot] = true;
		msgString[slot] = msg;
		msgStartTime[slot] = Time.time;
		// Advances past the slot just written, wrapping so the oldest message is replaced next.
		slot++;
		//いっぱいだったら最初に戻す
		if (slot >= Common.MSG_MAX) {
			msgOrder = 0;
		} else {
			msgOrder = slot;
		}
	}
    
    //果実の名前を取得
    public static string GetFruitName(Common.FRUITS idx) {
        // Upper-case names for the twelve known kinds; any other value gives an empty string.
        switch (idx) {
            case Common.FRUITS.APPLE:
                return "APPLE";
            case Common.FRUITS.BANANA:
                return "BANANA";
            case Common.FRUITS.CARROT:
                return "CARROT";
            case Common.FRUITS.CHERRY:
                return "CHERRY";
            case Common.FRUITS.GARLIC:
                return "GARLIC";
            case Common.FRUITS.GRAPE:
                return "GRAPE";
            case Common.FRUITS.KIWI:
                return "KIWI";
            case Common.FRUITS.MUSHROOM:
                return "MUSHROOM";
            case Common.FRUITS.PEA:
                return "PEA";
            case Common.FRUITS.PUMPKIN:
                return "PUMPKIN";
            case Common.FRUITS.TOMATO:
                return "TOMATO";
            case Common.FRUITS.YAM:
                return "YAM";
            default:
                return string.Empty;
        }
    }
    
    //果実の画像パスを取得
    public static string GetFruitImagePath(Common.FRUITS fruits) {
        // Image path for each known kind; any other value gives null.
        switch (fruits) {
            case Common.FRUITS.APPLE:
                return "FruitsImage/apple";
            case Common.FRUITS.BANANA:
                return "FruitsImage/banana";
            case Common.FRUITS.CARROT:
                return "FruitsImage/carrot";
            case Common.FRUITS.CHERRY:
                return "FruitsImage/cherry";
            case Common.FRUITS.GARLIC:
                return "FruitsImage/garlic";
            case Common.FRUITS.GRAPE:
                return "FruitsImage/grape";
            case Common.FRUITS.KIWI:
                return "FruitsImage/kiwi";
            case Common.FRUITS.MUSHROOM:
                return "FruitsImage/mushroom";
            case Common.FRUITS.PEA:
                return "FruitsImage/pea";
            case Common.FRUITS.PUMPKIN:
                return "FruitsImage/pumpkin";
            case Common.FRUITS.TOMATO:
                return "FruitsImage/tomato";
            case Common.FRUITS.YAM:
                return "FruitsImage/yam";
            default:
                return null;
        }
    }

    //ハート----------------
    //ハートが使用できるか確認
    public static bool CheckUseHeart() {
        // On failure this also posts the not-enough-hearts message, so callers need not.
        if (saveData.heart > 0) {
            return true;
        } else {
            //ハートが足りない
            InputMsg(languageManager.GetTextValue("Msg.NotEnoughHeart"));
            return false;
        }
    }
    
    //ハートの残りがMAXかチェック
    public static bool CheckFullHeart() {
        // Full means at or above HEART_COLLECT_MAX.
        if (saveData.heart >= Common.HEART_COLLECT_MAX) {
            return true;
        } else {
            return false;
        }
    }
    
    //ハートを使用する
    public static void UseHeart() {
        if (CheckUseHeart() && GetStageCurrentNum() != Common.STAGES.STAGES_INTRO) {
            //UseしてMAXレベルに達しないようならセットしなおす
            if (saveData.heart >= Common.HEART_COLLECT_MAX) {
                // If hearts were full before spending, the charge timer restarts now, so the first
                // refill comes a full HEART_CHARGE_TIME later. The intro stage spends no heart.
                RestHeartChargeTimeInit();
            }
            
            //ハート減少
            saveData.heart = Common.safeDataIntDec(saveData.heart, Common.HEART_COLLECT_MIN, Common.HEART_COLLECT_MAX, 1);
            //セーブ
            WriteSaveFile();
        }
    }
    
    //ハートを増やす
    public static void IncHeart(int cnt) {
        // Adds within HEART_COLLECT_MIN and HEART_COLLECT_MAX; the caller decides whether to save.
        saveData.heart = Common.safeDataIntInc(saveData.heart, Common.HEART_COLLECT_MIN, Common.HEART_COLLECT_MAX, cnt);
    }
    
    //ハートを減らす
    public static void DecHeart(int cnt) {
        // Subtracts within the same bounds without saving.
        saveData.heart = Common.safeDataIntDec(saveData.heart, Common.HEART_COLLECT_MIN, Common.HEART_COLLECT_MAX, cnt);
    }
    
    //ハートの回復状態を確認して勝手に充電させる
    public static void UpdateFillHeart() {
        //時間が取得できていれば
        if (timeInfo != null && saveData.heart < Common.HEART_COLLECT_MAX && timeInfo.GetResultCode() == CommonWWW.WWW_SUCCESS && timeInfo.GetServerTimestamp() > 0 && timeInfoTimestamp > 0) {
            //チャージ中に送り返されていたら（残り時間がHEART_RECOVERY_TIMEを越えている）
            if (saveData.heartChargeTimestamp > 0 && saveData.heartChargeTimestamp > Common.GetTimestampLocal() + timeInfoDiffDate + Common.HEART_RECOVERY_TIME) {
                //時間を取得
                CommonWWW.Instance().GetTimePost();
                // A stored charge time further ahead than HEART_RECOVERY_TIME is pulled back to
                // the current adjusted time, server time is asked for again, and the result is
                // saved.
                RestHeartChargeTimeInit();
                WriteSaveFile();
            }
            //チャージ時間を越えていたら
            if (saveData.heartChargeTimestamp <= 0.0 || RestHeartChargeTime() < 0.0) {
                // Each due period adds one heart and moves the stamp on by one charge time.
                // Example: stamp 1000, charge 600, now 2300 with no offset: 1000-2300+600 < 0
                // gives a heart and stamp 1600; the next frame gives another and stamp 2200.
                saveData.heartChargeTimestamp += Common.HEART_CHARGE_TIME;
                //ハートを埋める
                saveData.heart = Common.safeDataIntInc(saveData.heart, Common.HEART_COLLECT_MIN, Common.HEART_COLLECT_MAX, 1);
                if (saveData.heart >= Common.HEART_COLLECT_MAX) {
                    // Once full, the stamp restarts at the current adjusted time, so waiting while
                    // full earns nothing.
                    RestHeartChargeTimeInit();
                }
                //セーブ
                WriteSaveFile();
            }
        }
    }
    
    //ハートを買う
    public static bool BuyHeart() {
        //ポーションで買う
        if (CheckFullHeart() == false && CheckUsePotion(Common.HEART_BUY_NEED_POTION)) {
            //ハートをMAXに
            IncHeart(Common.HEART_COLLECT_MAX);
            //ポーション減少
            DecPotion(Common.HEART_BUY_NEED_POTION);
            //ハートの充電時間を設定
            RestHeartChargeTimeInit();
            //保存
            WriteSaveFile();
            // Hearts are filled, potions spent and the charge timer restarted before this single
            // save.
            return true;
        } else {
            // Already-full hearts fail without the potion message, since the potion check is
            // skipped.
            return false;
        }
    }

    //スターチェック
    public static bool PossibleUsePoint(int point) {
        // True when the stored points cover the amount asked for.
        if (saveData.point >= point) {
            return true;
        } else {
            return false;
        }
    }

    //ポーション----------------
    //ポーションのが満タンかチェック
    public static bool CheckFullPotion() {
        // The field posion holds the potion count; full means at or above COLLECT_MAX.
        if (saveData.posion >= Common.COLLECT_MAX) {
            return true;
        } else {
            return false;
        }
    }
    
    //ポーションが指定値以上あるか
    public static bool CheckUsePotion(int potion) {
        // A null save counts as not enough, and either failure posts the not-enough-potions
        // message.
        if (saveData != null && saveData.posion >= potion) {
            return true;
        } else {
			InputMsg(languageManager.GetTextValue("Msg.NotEnoughPotions"));
            return false;
        }
    }
    
    //ポーションを増やす
    public static void IncPotion(int potion) {
        // Adds within 0 and COLLECT_MAX without saving.
        saveData.posion = Common.safeDataIntInc(saveData.posion, 0, Common.COLLECT_MAX, potion);
    }
    
    //ポーションを減らす
    public static void DecPotion(int potion) {
        // Subtracts within 0 and COLLECT_MAX without saving.
        saveData.posion = Common.safeDataIntDec(saveData.posion, 0, Common.COLLECT_MAX, potion);
    }
    
    //ポーションを買う
    public static void BuyPotion(int potion) {
        // At the cap nothing is added or saved; below it the amount is added within the bounds and
        // saved.
        if (CheckFullPotion() == false) {
            IncPotion(potion);
            WriteSaveFile();
        }
    }
    
    //ミッション-------------
    //ミッションの収穫品の名前を取得
    public static string GetMissionFruitName() {
        return missionFruitName;
    }
    //ミッションの収穫品の種類を取得
    public static Common.FRUITS GetMissionFruitKind() {
        return missionFruitKind;
    }
    //ミッションの収穫品の個数を取得
    public static int GetMissionFruitCnt() {
        return missionCnt;
    }
    //ミッションを実行するか確認
    public static bool CheckMissionExists() {
        // Plain getters for the mission fields MakeMission fills in.
        return missionExists;
    }
    //ミッションを許可するか確認
    public static bool CheckMissionAllow() {
        return missionAllow;
    }
    //ミッションがかぶっているか確認
    public static bool CheckMissionCrash() {
        return missionCrash;
    }
    //ミッションを作る
    public static void MakeMission(Common.STAGES stage) {
        //ステージチェック
        if (Common.CheckStageKind(stage)) {
            //各動物のミッションを検査
            //強いやつが出やすいように最初に検査
            for (int i = Common.MISSION_ANIMAL_MAX - 1; i >= 0; i--) {
                //到達ステージを満たしている,ミッションの出現を満たしている,ステージ戦レベルを満たしている,星の数を満たしている,出現確率を満たしている
                if (Common.MISSION_ANIMAL_INFO[i].GetStage() == stage && Common.MISSION_ANIMAL_INFO[i].GetAppearMission() == true && Common.MISSION_ANIMAL_INFO[i].GetAppearLevel() <= GetStageBattleLevel(stage) && Common.MISSION_ANIMAL_INFO[i].GetAppearStar() <= saveData.point && Common.MISSION_ANIMAL_INFO[i].GetAppearPer() >= UnityEngine.Random.Range(0, 100)) {
                    //ミッションが存在する
                    missionExists = true;
                    //クリアを有効にする
                    missionAllow = true;
                    //ミッションの動物
                    missionAnimalKind = i;
                    //収穫品の種類
                    missionFruitKind = Common.MISSION_ANIMAL_INFO[i].GetFruit();
                    //収穫品の名前
                    missionFruitName = GetFruitName(Common.MISSION_ANIMAL_INFO[i].GetFruit());
                    //収穫品の個数
                    missionCnt = Common.MISSION_ANIMAL_INFO[i].GetFruitCnt();
                    //ミッション完了
                    break;
                }
            }
        }
    }
    
    //ミッションを許可
    public static bool AllowMission() {
        // Allows a mission only when one exists and is not yet allowed; it then saves and returns
        // true.
        if (missionExists && missionAllow == false) {
            missionAllow = true;
            //セーブ
            WriteSaveFile();
            return true;
        } else {
            return false;
        }
    }
    
    //ミッションクリアか確認
    public static bool CheckMissionClear() {
        //ミッションが最初に表示されているか？
        if (missionExists == false) {
            // Both missionExists and missionAllow must be set before any fruit is counted.
            return false;
        }
        //ミッション許可が出ているか
        if (missionAllow == false) {
            return false;
        }
        //所持品チェック--取得品と取得した数
        Common.FRUITS kind = GetMissionFruitKind();
        int cnt = GetMissionFruitCnt();
        int hasCnt = GetFruitCount(kind);
        // Carried fruit of the mission kind must reach the mission count. Example: the mission
        // asks for 3, and 2 carried fails while 3 or more passes.
        if (hasCnt >= cnt) {
            return true;
        } else {
            return false;
        }
    }
    
    //実際にミッションをクリアする
    public static bool ClearMission() {
        //一応クリアの再チェック
        if (CheckMissionClear()) {
            //捕まえたアニマルの種類を一時的に保存(初期化を2回呼べばミスる可能性あり)
            int animalKind = missionAnimalKind;
            //対象収穫品の種類を取得
            Common.FRUITS fruits = GetMissionFruitKind();
            //対象収穫品の数を取得
            int fruitsCount = GetMissionFruitCnt();
            //収穫品を減らす
            if (fruitsCount > 0) {
                // Spends the mission's fruit; the same count is then added to saveData.point
                // within COLLECT_MIN and COLLECT_MAX.
                DecFruitCount(fruits, fruitsCount);
            }
            //ポイント増加->ステージ解除へ
            saveData.point = Common.safeDataIntInc(saveData.point, Common.COLLECT_MIN, Common.COLLECT_MAX, fruitsCount);
            //ミッションが存在しない
            missionExists = false;
            //ミッション許可を無効にする
            missionAllow = false;
            //動物が正常に入っていたら
            if (Common.CheckMissionAnimalKind(animalKind)) {
                //捕まえた動物の人数
                saveData.animalCollect[animalKind] = Common.safeDataIntInc(saveData.animalCollect[animalKind], 0, Common.COLLECT_MAX, 1);
                //動物ピックアップ
                PickPet(animalKind);
            }
            //ミッションがなくなったので失敗時間を0に戻す
            questNullTime = 0.0;
            //セーブ
            WriteSaveFile();
            // The collected animal count and the new pet are saved together with the points;
            // PickPet also saves on success.
            return true;
        } else {
            return false;
        }
    }
    
    //ミッションを破棄する
    public static bool DropMission() {
        //ミッションが存在しない
        missionExists = false;
        //ミッション許可を無効にする
        missionAllow = false;
        //ミッション非操作
        missionCrash = false;
        //その他のミッション情報消去
        missionAnimalKind = -1;
        // Returns every mission field to its default and saves, whether or not a mission existed.
        missionFruitKind = Common.FRUITS.APPLE;
        missionFruitName = "Apple";
        missionCnt = 0;
        //ミッションがなくなったので失敗時間を0に戻す
        questNullTime = 0.0;
        //セーブ
        WriteSaveFile();
        // Always reports success.
        return true;
    }
    
    //ミッションの動物を取得（見た目）
    public static int GetMissionAnimalKind() {
        // An invalid or unset kind is shown as MISSION_ANIMAL_MIN.
        if (Common.CheckMissionAnimalKind(missionAnimalKind)) {
            return missionAnimalKind;
        } else {
            return Common.MISSION_ANIMAL_MIN;
        }
    }
    
    //動物を捕まえた人数を確認
    public static int GetMissionAnimalKindCnt(int kind) {
        // Times this kind was collected through missions, or 0 for an invalid kind.
        if (Common.CheckMissionAnimalKind(kind)) {
            return saveData.animalCollect[kind];
        } else {
            return 0;
        }
    }
    
    //ランダムで敵の動物を作る
    public static int MakeEnemyAnimal(Common.STAGES stage) {
        //ステージチェック
        if (Common.CheckStageKind(stage)) {
            //各動物のミッションを検査
            //強いやつが出やすいように最初に検査
            for (int i = Common.MISSION_ANIMAL_MAX - 1; i >= 0; i--) {
                //到達ステージを満たしている,ステージ戦レベルを満たしている,星の数を満たしている,出現確率を満たしている
                if (Common.MISSION_ANIMAL_INFO[i].GetStage() == stage && Common.MISSION_ANIMAL_INFO[i].GetAppearLevel() <= GetStageBattleLevel(stage) && Common.MISSION_ANIMAL_INFO[i].GetAppearStar() <= saveData.point && Common.MISSION_ANIMAL_INFO[i].GetAppearPer() >= UnityEngine.Random.Range(0, 100)) {
                    //この番号が採用される
                    return i;
                }
            }
        }
        //該当なし
        return Common.MISSION_ANIMAL_NULL;
    }
    
    //救出&交換したペットの収集とパーティ------------------------------
    //動物の保存データ取得
    public static int GetPetKind(int num) {
        // Kind stored in the collection slot, or MISSION_ANIMAL_NULL for a bad slot, a missing
        // save or an empty slot.
        if (Common.CheckPetCollectNum(num) && saveData != null && saveData.IsPet(num)) {
           return saveData.petKind[num];
        } else {
            return Common.MISSION_ANIMAL_NULL;
        }
    }

    //動物レベル取得
    public static int GetPetLevel(int num) {
        // Does not check IsPet, so an empty slot reports whatever level it stores.
        if (Common.CheckPetCollectNum(num) && saveData != null) {
           return saveData.petLevel[num];
        } else {
            return 0;
        }
    }

    //動物の属性取得
    public static Common.ATTRIBUTE GetPetAttribute(int num) {
        // Attribute comes from the kind's MISSION_ANIMAL_INFO entry; bad slots or kinds give
        // ATTRIBUTE_NULL.
        if (Common.CheckPetCollectNum(num) && Common.CheckMissionAnimalKind(GetPetKind(num)) && saveData != null) {
            return Common.MISSION_ANIMAL_INFO[GetPetKind(num)].GetAttribute();
        } else {
            return Common.ATTRIBUTE.ATTRIBUTE_NULL;
        }
    }

    //動物のパワー取得
    public static int GetPetPower(int num) {
        if (Common.CheckPetCollectNum(num) && Common.CheckMissionAnimalKind(GetPetKind(num)) && saveData != null) {
            // Power is worked out by Common from the pet's kind and level.
            return Common.GetAnimalPower(GetPetKind(num), GetPetLevel(num));
        } else {
            return 0;
        }
    }

    //動物の回復力取得
    public static int GetPetHeal(int num) {
        if (Common.CheckPetCollectNum(num) && Common.CheckMissionAnimalKind(GetPetKind(num)) && saveData != null) {
            // Heal is worked out from kind and level, like power.
            return Common.GetAnimalHeal(GetPetKind(num), GetPetLevel(num));
        } else {
            return 0;
        }
    }

    //動物の体力
    public static int GetPetHealth(int num) {
        if (Common.CheckPetCollectNum(num) && Common.CheckMissionAnimalKind(GetPetKind(num)) && saveData != null) {
            // Health is worked out from kind and level, like power.
            return Common.GetAnimalHealth(GetPetKind(num), GetPetLevel(num));
        } else {
            return 0;
        }
    }

    //動物の合体パーセント取得
    public static int GetPetMergePer(int num) {
        if (Common.CheckPetCollectNum(num) && Common.CheckMissionAnimalKind(GetPetKind(num))) {
            // MergePet compares this percentage against Random.Range(0, 100). Example: 30 succeeds
            // on rolls 0 to 29, so 30 of 100 rolls.
            return Common.MISSION_ANIMAL_INFO[GetPetKind(num)].GetMergePer();
        } else {
            return 0;
        }
    }

    //動物のポーション消費数
    public static int GetPetMergeUsePotion(int num) {
        // Potion cost comes from the ANIMAL_GROW entry for the pet's current level; a level
        // failing CheckPetMergeLevel costs 0.
        if (Common.CheckPetCollectNum(num) && Common.CheckMissionAnimalKind(GetPetKind(num)) && Common.CheckPetMergeLevel(GetPetLevel(num)) && saveData != null) {
            int animalLevel = GetPetLevel(num);
            return Common.ANIMAL_GROW[animalLevel].GetUsePotion();
        } else {
            return 0;
        }
    }
    
    //動物の保存データ取得
    public static bool CheckPetEnable(int num) {
        // Enable flag of an existing pet, false for bad or empty slots.
        if (Common.CheckPetCollectNum(num) && saveData != null && saveData.IsPet(num)) {
           return saveData.petEnable[num];
        } else {
            return false;
        }
    }

    //動物の出動データ取得
    public static bool CheckPetUse(int num) {
        // Party flag of an existing pet, false for bad or empty slots.
        if (Common.CheckPetCollectNum(num) && saveData != null && saveData.IsPet(num)) {
           return saveData.petUse[num];
        } else {
            return false;
        }
    }

    //動物の出動データ取得
    public static int GetPetUseNum(int order) {
        // Returns the slot of the order-th pet that is both enabled and in the party. Example:
        // such pets in slots 1, 3 and 4 give slot 3 for order 1.
        int useCount = 0;
        //動物の出動リスト
        if (saveData != null && 0 <= order && order < Common.PET_ASSIGN_MAX) {

            // Scans slots in ascending order, so party order follows slot order.
            for (int i = 0; i < Common.COLLECT_PET_MAX; i++) {
                //存在する、イカ、タツノオトシゴはとりあえず考慮する必要ない
                if (saveData.petEnable[i] == true && saveData.petUse[i] == true) {
                    //指定順のときに番号送信
                    if (useCount == order) {
                        return i;
                    } else {
                        //違うときは順番を増加
                        useCount++;
                    }
                }
            }
        }
        // Also returned when order is out of range or fewer pets qualify.
        return Common.COLLECT_PET_NULL;
    }

    //出動したとき
    public static int GetPetUseOrder(int num) {
        // Counts party flags in the slots below num. Example: flags in slots 1 and 3 give order 2
        // for slot 4; a bad or empty slot gives -1.
        int useCount = -1;
        if (Common.CheckPetCollectNum(num) && saveData != null && saveData.IsPet(num)) {
            //0からカウントする
            useCount = 0;
            //前から調べて何番目に出動してるか
            for (int i = 0; i < num; i++) {
                if (saveData.petUse[i]) {
                    useCount++;
                }
            }
        }
        return useCount;
    }

    //OPTION------------------------------------------------
    //パーティ未所帰属のアニマル
    public static bool CheckPetUseNull() {
        // True only when no slot is in the party.
        for (int i = 0; i < Common.COLLECT_PET_MAX; i++) {
            //いたら交換できなくする
            if (CheckPetUse(i)) {
                return false;
            }
        }
        return true;
    }

    //パーティが満席
    public static bool CheckPetUseFull() {
        // Counts party members across the whole collection.
        int useCount = 0;
        for (int i = 0; i < Common.COLLECT_PET_MAX; i++) {
            //いたら交換できなくする
            if (CheckPetUse(i)) {
                useCount++;
            }
        }
        //出動数がMAX未満なら満席ではない
        if (useCount < Common.PET_ASSIGN_MAX) {
            // Full means at least PET_ASSIGN_MAX members.
            return false;
        }
        return true;
    }

    //同じ動物じゃないとき成功
    public static bool CheckPetMergeNotEqual(int dst, int src) {
        //同じ番号はNG
        if (dst != src) {
            // A pet cannot be merged with itself; a matching pair posts a message and fails.
            return true;
        }
        InputMsg(languageManager.GetTextValue("Msg.CannotCombineBySelf"));
        return false;
    }

    //同じ属性の動物のときのみ成功
    public static bool CheckPetMergeEqualTribe(int dst, int src) {
        // Both slots must hold valid kinds whose MISSION_ANIMAL_INFO entries share the same tribe.
        int dstKind = GetPetKind(dst);
        int srcKind = GetPetKind(src);
        if (Common.CheckMissionAnimalKind(dstKind) && Common.CheckMissionAnimalKind(srcKind) && (Common.MISSION_ANIMAL_INFO[dstKind].GetTribe() == Common.MISSION_ANIMAL_INFO[srcKind].GetTribe())) {
            return true;
        }
        InputMsg(languageManager.GetTextValue("Msg.SelectSameFriend"));
        return false;
    }

    //出撃中でないとき、成功
    public static bool CheckPetMergeUse(int petNum) {
        // Returns true, with a message, when the pet is in the party; false means the pet is free
        // to merge.
        if (CheckPetUse(petNum)) {
            InputMsg(languageManager.GetTextValue("Msg.CannotCombineOnParty"));
            return true;
        }
        return false;
    }
    
    //ポーションが足りているとき、成功
    public static bool CheckPetMergePotion(int petNum) {
        // Checks the base pet's kind and whether the potions cover its merge cost; CheckUsePotion
        // posts its own message as well.
        int petKind = GetPetKind(petNum);
        if (Common.CheckMissionAnimalKind(petKind) && saveData != null && CheckUsePotion(GetPetMergeUsePotion(petNum))) {
            return true;
        }
        InputMsg(languageManager.GetTextValue("Msg.NotEnoughPotions"));
        return false;
    }

    //動物の人数を確認	
    public static int GetPetCnt() {
        // Without a save this reports COLLECT_PET_MAX, so callers see the collection as full.
        if (saveData != null) {
            return saveData.GetPetCnt();
        } else {
            return Common.COLLECT_PET_MAX;
        }
    }

    //動物をパーティにピックアップ（新しく交換）
    public static bool PickPet(int num) {
        //空いてる動物が無いとき
        int saveDataCount = saveData.GetPetCnt();
        // Refuses with a message when the collection already holds COLLECT_PET_MAX pets.
        if (saveDataCount >= Common.COLLECT_PET_MAX) {
            InputMsg(languageManager.GetTextValue("Msg.FriendIsFull"));
            return false;
        }
        //正常に動物情報が読み出されたら
        if (Common.CheckMissionAnimalKind(num) && saveData.AddPet(num)) {
            //動物の名前を得る
            string name = Common.MISSION_ANIMAL_INFO[num].GetName().ToString();
            // The animal's name entry is used as a localisation key in the message.
            InputMsg(languageManager.GetTextValue("Msg.GotFriend") + ": " + languageManager.GetTextValue(name));
            //セーブ
            WriteSaveFile();
            // Only a successful add is saved.
            return true;
        }
        return false;
    }
    
    //動物を掛け合わせる
    public static bool MergePet(int dst, int src) {
        // Kinds are read first; bad slots give MISSION_ANIMAL_NULL and fail the kind checks below.
        int dstKind = GetPetKind(dst);
        int srcKind = GetPetKind(src);
        // Without a save, a fixed English message is shown.
        if (saveData == null) {
            InputMsg("Wrong data");
            return false;
        }
        //数字チェック
        if (CheckPetMergeNotEqual(dst, src) == false) {
            //Msg.CannotCombineBySelf
            return false;
        }
        // Checks on the base pet come first, then the potion cost, then checks on the second pet.
        if (!Common.CheckPetCollectNum(dst)) {
            InputMsg("Wrong base friend info");
            //基本動物のデータが間違っている
            return false;
        }
        if (!Common.CheckMissionAnimalKind(dstKind)) {
            InputMsg("Wrong base friend kind");
            return false;
        }
        // Potion cost is judged from the base pet's level before any level rise.
        if (!CheckPetMergePotion(dst)) {
            InputMsg(languageManager.GetTextValue("Msg.NotEnoughPotions"));
            return false;
        }
        // Base slot must actually hold a pet.
        if (!saveData.IsPet(dst)) {
            InputMsg("Not exists base friend");
            //基本動物が存在しない
            return false;
        }
		//src
		if (!Common.CheckPetCollectNum(src)) {
            // The second pet goes through the same slot, kind and existence checks.
            InputMsg("Wrong src friend info");
            return false;
        }
        if (!Common.CheckMissionAnimalKind(srcKind)) {
            InputMsg("Wrong src friend kind");
            return false;
        }
        if (!saveData.IsPet(src)) {
            InputMsg("Not exists src friend");
            return false;
        }
        //レベルMAX
        if (saveData.CheckPetLevelMax(dst)) {
            // Past the level cap check, both outcomes spend the base pet's potion cost and clear
            // the second pet; only success raises the base level by one.
            InputMsg(languageManager.GetTextValue("Msg.MaxLevel"));
            return false;
        }
        //動物合体確率
        if (GetPetMergePer(src) > UnityEngine.Random.Range(0, 100)) {
            //ポーションを減らす
            DecPotion(GetPetMergeUsePotion(dst));
            //成功
            saveData.petLevel[dst]++;
            //動物を初期化
            saveData.InitPet(src);
            //オートセーブ
            WriteSaveFile();
            //メッセージ表示
            InputMsg(languageManager.GetTextValue("Msg.CombineSuccess"));
            //成功
            return true;
        } else {
            //ポーションを減らす
            DecPotion(GetPetMergeUsePotion(dst));
            //動物を初期化
            saveData.InitPet(src);
            //オートセーブ
            WriteSaveFile();
            //メッセージ表示
            InputMsg(languageManager.GetTextValue("Msg.CombineFail"));
            //失敗
            return false;
        }
    }

    //動物の出動指定
    public static bool MountPet(int num) {
        //出動パーティが満員
        if (CheckPetUseFull()) {
            // A full party refuses any new member.
            InputMsg(languageManager.GetTextValue("Msg.PartyIsFull"));
            return false;
        }
        //正常データ
        if (Common.CheckPetCollectNum(num) && Common.CheckMissionAnimalKind(GetPetKind(num)) && CheckPetEnable(num) && saveData != null) {
            // Marks the pet as a party member and saves.
            saveData.petUse[num] = true;
            WriteSaveFile();
            return true;
        }
        // Bad slot, bad kind or a disabled pet all end up here.
        InputMsg(languageManager.GetTextValue("Msg.PartyJoinFailed"));
        return false;
    }

    //動物の出動解除
    public static bool UnmountPet(int num) {
        //正常データ
        if (Common.CheckPetCollectNum(num) && CheckPetEnable(num) && saveData != null) {
            // Removal checks the slot and enable flag but not the kind.
            saveData.petUse[num] = false;
            WriteSaveFile();
            return true;
        }
        InputMsg(languageManager.GetTextValue("Msg.PartyExceptFail"));
        return false;
    }

    //動物の出動が未所帰属の時
    public static void MountPetRandom() {
        //パーティが空だぜ！
        if (CheckPetUseNull()) {
            // Runs only when the party is empty, filling it in slot order with valid enabled pets
            // until full.
            for (int i = 0; i < Common.COLLECT_PET_MAX; i++) {
                //正常データ
                if (Common.CheckPetCollectNum(i) && Common.CheckMissionAnimalKind(GetPetKind(i)) && CheckPetEnable(i) && saveData != null) {
                    saveData.petUse[i] = true;
                }
                // Stops as soon as PET_ASSIGN_MAX members are in the party.
                if (CheckPetUseFull()) {
                    break;
                }
            }
            // Saves and posts the message even when no pet qualified.
            WriteSaveFile();
            InputMsg(languageManager.GetTextValue("Msg.PartyMemberIsNothing"));
        }
    }

    //動物を野に放つ
    public static bool TrashPet(int num) {
        // Kind is read before the pet is removed, so its price can still be looked up.
        int petKind = GetPetKind(num);
        //動物が１匹しかいないとき
        if (GetPetCnt() <= 1) {
            // The last remaining pet cannot be released.
            InputMsg(languageManager.GetTextValue("Msg.FriendRemoveFail"));
            return false;
        }
        //正常に動物を持っていたら
        if (Common.CheckMissionAnimalKind(petKind) && saveData.DelPet(num)) {
            //ポーションアップ
            IncPotion(Common.MISSION_ANIMAL_INFO[petKind].GetPrice());
            //オートセーブ
            WriteSaveFile();
            // The pet's slot has been cleared and its price added as potions within COLLECT_MAX
            // before this message.
            InputMsg(languageManager.GetTextValue("Msg.RemoveFriendSuccess"));
            return true;
        } else {
            InputMsg(languageManager.GetTextValue("Msg.RemoveFriendFail"));
            return false;
        }
    }

    //家具収集とマイホーム設定--------------------------------
    //家具の保存データ取得
    public static int GetFurnitureKind(int num) {
        // Kind stored in the furniture slot, or HOUSE_INTERIOR_FURNITURE_KIND_NULL for a bad or
        // empty slot.
        if (Common.CheckFurnitureCollectNum(num) && saveData != null && saveData.IsFurniture(num)) {
            return saveData.furnitureKind[num];
        } else {
            return Common.HOUSE_INTERIOR_FURNITURE_KIND_NULL;
        }
    }

    //家具の人数を確認
    public static int GetFurnitureCnt() {
        // Without a save this reports COLLECT_FURNITURE_MAX, so the collection looks full.
        if (saveData != null) {
            return saveData.GetFurnitureCnt();
        } else {
            return Common.COLLECT_FURNITURE_MAX;
        }
    }

    //家具をピックアップ
    public static bool PickFurniture(int num) {
        // Unlike PickPet, a full collection fails without a message.
        int saveDataCount = saveData.GetFurnitureCnt();
        //空いてる家具が無いとき、NGを出す
        if (saveDataCount >= Common.COLLECT_FURNITURE_MAX) {
            return false;
        }
        //正常に家具情報が読み出されたら
        if (Common.CheckFurnitureKindNum(num) && saveData.AddFurniture(num)) {
            //オートセーブ
            WriteSaveFile();
            return true;
        }
        return false;
    }

    //家具を捨てる
    public static bool TrashFurniture(int num) {
        // Only a slot holding a valid kind can be deleted; success is saved.
        int furnitureKind = GetFurnitureKind(num);
        //正常に家具を持っていたら
        if (Common.CheckFurnitureKindNum(furnitureKind) && saveData.DelFurniture(num)) {
            //オートセーブ
            WriteSaveFile();
            return true;
        }
        return false;
    }

    //部屋に配置指定(ResidenceEdit,houseloadが呼び出す)
    public static bool DecoFurniture(int num, int posX, int posY, int rot) {
        // Here num is checked as a furniture kind number and passed with position and rotation to
        // EnableFurniture; success is saved.
        if (Common.CheckFurnitureKindNum(num) && saveData.EnableFurniture(num, posX, posY, rot)) {
            //オートセーブ
            WriteSaveFile();
            return true;
        }
        return false;
    }

    //部屋に配置指定(string)
    public static bool DecoFurniture(string name, int posX, int posY, int rot) {
        // Turns the name into a kind number and places it through the int overload.
        int num = Common.GetFurnitureKindNum(name);
        return DecoFurniture(num, posX, posY, rot);
    }

    //家具を撤去(ResidenceEdit,houseloadが呼び出す)
    public static bool SkimFurniture(int num) {
        int furnitureKind = GetFurnitureKind(num);
        // Checks the kind stored at num before DisableFurniture runs; success is saved.
        if (Common.CheckFurnitureKindNum(furnitureKind) && saveData.DisableFurniture(num)) {
            //オートセーブ
            WriteSaveFile();
            return true;
        }
        return false;
    }

    //家具を撤去(string)
    public static bool SkimFurniture(string name) {
        // Turns the name into a number and passes it to the int overload.
        int num = Common.GetFurnitureKindNum(name);
        return SkimFurniture(num);
    }

    //配置する家具のプレハブパス
    public static string PathFurniturePrefab(int num) {
        if (Common.CheckFurnitureKindNum(num)) {
            // Prefab path from the kind's name, or null for an invalid kind.
            string furnitureName = Common.GetfurnitureKindName(num);
            return "Prefabs/House/Furnitures/" + furnitureName.ToString();
        } else {
            return null;
        }
    }

    //配置する家具のイメージパス
    public static string PathFurnitureImage(int num) {
        if (Common.CheckFurnitureKindNum(num)) {
            // Image path from the kind's name, or null for an invalid kind.
            string furnitureName = Common.GetfurnitureKindName(num);
            return "Image/House/Furnitures/" + furnitureName.ToString();
        } else {
            return null;
        }
    }

    //収穫品リセット------------------------------
    public static void ResetMapFruitCount() {
        // Zeroes the on-map count of every fruit kind.
        for (int i = 0; i < Common.FRUIT_KIND_MAX; i++) {
            mapFruitCount[i] = 0;
        }
    }

    //収穫品取得
    public static int GetMapFruitCount(Common.FRUITS fruit) {
        // On-map count of a valid kind, 0 otherwise.
        if (CheckFruitKind(fruit)) {
            return mapFruitCount[(int)fruit];
        } else {
            return 0;
        }
    }

    //収穫品増加
    public static void IncMapFruitCount(Common.FRUITS fruit, int cnt) {
        if (CheckFruitKind(fruit)) {
            // Adds within COLLECT_FRUIT_MIN and COLLECT_FRUIT_MAX; invalid kinds are ignored.
            mapFruitCount[(int)fruit] = Common.safeDataIntInc(mapFruitCount[(int)fruit], Common.COLLECT_FRUIT_MIN, Common.COLLECT_FRUIT_MAX, cnt);
        }
    }

    //収穫品減少
    public static void DecMapFruitCount(Common.FRUITS fruit, int cnt) {
        if (CheckFruitKind(fruit)) {
            // Subtracts within the same bounds; invalid kinds are ignored.
            mapFruitCount[(int)fruit] = Common.safeDataIntDec(mapFruitCount[(int)fruit], Common.COLLECT_FRUIT_MIN, Common.COLLECT_FRUIT_MAX, cnt);
        }
    }
    
    //収穫品の種類チェック
    public static bool CheckMapFruitKind(Common.FRUITS fruit) {
        // Tests the kind against the COLLECT_FRUIT bounds rather than the FRUIT_KIND bounds used
        // by CheckFruitKind.
        if (Common.COLLECT_FRUIT_MIN <= (int)fruit && (int)fruit < Common.COLLECT_FRUIT_MAX) {
            return true;
        }
        return false;
    }
    
    //収穫品リセット------------------------------
    public static void ResetFruitCount() {
        // Zeroes the carried count of every fruit kind.
        for (int i = 0; i < Common.FRUIT_KIND_MAX; i++) {
            fruitCount[i] = 0;
        }
    }

    //収穫品数
    public static int GetFruitCount(Common.FRUITS fruit) {
        // Carried count of a valid kind, 0 otherwise.
        if (CheckFruitKind(fruit)) {
            return fruitCount[(int)fruit];
        } else {
            return 0;
        }
    }

    //収穫品増加
    public static void IncFruitCount(Common.FRUITS fruit, int cnt) {
        if (CheckFruitKind(fruit)) {
            // Adds within COLLECT_FRUIT_MIN and COLLECT_FRUIT_MAX; invalid kinds are ignored.
            fruitCount[(int)fruit] = Common.safeDataIntInc(fruitCount[(int)fruit], Common.COLLECT_FRUIT_MIN, Common.COLLECT_FRUIT_MAX, cnt);
        }
    }

    //収穫品減少
    public static void DecFruitCount(Common.FRUITS fruit, int cnt) {
        if (CheckFruitKind(fruit)) {
            // Subtracts within the same bounds; ClearMission spends mission fruit through this.
            fruitCount[(int)fruit] = Common.safeDataIntDec(fruitCount[(int)fruit], Common.COLLECT_FRUIT_MIN, Common.COLLECT_FRUIT_MAX, cnt);
        }
    }

    //収穫品の種類
    public static bool CheckFruitKind(Common.FRUITS fruit) {
        // Valid kinds run from FRUIT_KIND_MIN up to FRUIT_KIND_MAX minus 1, matching the size of
        // both fruit arrays.
        if (Common.FRUIT_KIND_MIN <= (int)fruit && (int)fruit < Common.FRUIT_KIND_MAX) {
            return true;
        }
        return false;
    }
    
    // ------------------
    // 多言語化
    // ------------------
    public static void CheckDeviceLanguage()
    {
        // Asks for the device culture, which is null when it is not supported.
        SmartCultureInfo deviceCulture = LanguageManager.Instance.GetDeviceCultureIfSupported();
        if (deviceCulture != null)
        {
            // Uses the device language when supported; otherwise the code below falls back to
            // "en".
            languageManager.ChangeLanguage (deviceCulture);
        } else {
            //デフォルト英訳モード
            languageManager.ChangeLanguage ("en");
        }
    }

}
