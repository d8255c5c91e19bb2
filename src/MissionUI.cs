/*
 * Keeps the quest panel in step with CommonData's mission state: whether the mission list shows,
 * the sprite of the required fruit, and a current / required count. Start sets the localized title
 * and refreshes the list and the sprite. The two button handlers change the mission through
 * CommonData and then refresh. LateUpdate rewrites the count every frame, so it follows collected
 * fruit.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class MissionUI : MonoBehaviour {

    public Text QuestTitleText;

    public GameObject MissionList;
    public GameObject MakeMissionButton;
    public GameObject ClearMissionButton;

    public AudioClip missionClearSound;

    public GameObject[] FruitObjects;
    public Image[] FruitImages;
    public Text[] FruitCountTexts;

    // Use this for initialization
    void Start() {
        // テキスト
        QuestTitleText.text = CommonData.languageManager.GetTextValue("Quest");
        this.RefreshMission();

        this.RefreshFruitKind();

    }

    void LateUpdate()
    {
        // ミッションフルーツ現在数
        UpdateFruitCount();
    }

    /// <summary>
    /// Every branch with an existing mission shows the list, so visibility depends on
    /// CheckMissionExists alone. The allow and clear results only choose which branch runs.
    /// </summary>
    public void RefreshMission()
    {
        // ミッション状況取得
        bool missionExists = CommonData.CheckMissionExists();
        bool missionClear = CommonData.CheckMissionClear();
        bool missionAllow = CommonData.CheckMissionAllow();

        // クリア済
        if (missionExists && missionAllow && missionClear)
        {
            // ミッション表示
            MissionList.SetActive(true);
        }
        // 受注後
        else if (missionExists && missionAllow)
        {
            // ミッション表示
            MissionList.SetActive(true);
        }
        // 受注前
        else if (missionExists)
        {
            // ミッション表示
            MissionList.SetActive(true);
        }
        // ミッション未受注
        else
        {
            // ミッション非表示
            MissionList.SetActive(false);
        }
    }

    // ミッション作成
    public void OnClickMakeMission()
    {
        // ミッション受注
        CommonData.AllowMission();

        // Accepting a mission can change the mission fruit, so both the list and the sprite are
        // refreshed.
        this.RefreshMission();

        this.RefreshFruitKind();
    }

    // ミッションクリア
    public void OnClickClearMission()
    {
        //クリア表示
        CommonData.ClearMission();

        // Clearing refreshes only the list, and the sprite stays as it is until the next
        // RefreshFruitKind.
        this.RefreshMission();
    }
    
    // フルーツ画像、カウント表示
    public void RefreshFruitKind()
    {
        Common.FRUITS fruitKind = CommonData.GetMissionFruitKind();
        // フルーツ数
        int fruitCnt = CommonData.GetMissionFruitCnt();

        // フルーツ現在数
        int fruitCurCnt = CommonData.GetFruitCount(fruitKind);

        //// フルーツ中一度非表示
        for (int roop = 0; roop < Common.FRUIT_MISSION_KIND_MAX; roop++)
        {
            // FruitObjects needs at least Common.FRUIT_MISSION_KIND_MAX entries. All of them are
            // hidden, and then only slot 0 is shown with the mission fruit.
            FruitObjects[roop].SetActive(false);
        }
        
        // 必要数フルーツ表示
        FruitImages[0].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(fruitKind));
        FruitObjects[0].SetActive(true);
        
    }

    // ミッションフルーツ現在数
    public void UpdateFruitCount()
    {
        Common.FRUITS fruitKind = CommonData.GetMissionFruitKind();
        // フルーツ数
        int fruitCnt = CommonData.GetMissionFruitCnt();

        // For example, 3 collected of 10 required shows 3 / 10.
        FruitCountTexts[0].text
            = CommonData.GetFruitCount(fruitKind).ToString() + " / " + fruitCnt.ToString();

    }
}
