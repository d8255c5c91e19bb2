/*
 * Drives the interior-decoration scene's UI. Start fills the button labels from the language
 * manager and fetches the AudioSource. The handlers then switch between the furniture list, the
 * furniture control panel and the tab strip, and return to the main stage on exit. Every handler
 * plays the click clip through that AudioSource, so Start must run before any of them. Each
 * handler also stamps CommonData.mainPlayerLimitDate with Time.time, which PetMainAction.OnMouseUp
 * reads to ignore pet clicks for 0.3 seconds afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// 3층 : V
// 인테리어 제어
public class InteriorContents : MonoBehaviour
{
    //======================iterior main panel elements==========
    public GameObject interiorTabs;         //집안꾸미기
    public GameObject mainPanel;            //메인판넬
    public GameObject furnitureScrollView;  //가구스크롤뷰
    public GameObject furnitureControll;    //수정,완료,취소판넬
    //========iterior text=================================
    public Text InteriorCloseBtnText;
    public Text FurnitureTabBtnText;
    public Text FurnitureTrashBtnText;
    public Text FurnitureRemoveBtnText;
    public Text FurnitureOkBtnText;
    public Text FurnitureCancelBtnText;
    /// <summary>
    /// Assigned in Start from this GameObject and shared by every click handler, each of which sets
    /// the clip to clickSound before calling Play.
    /// </summary>
    private AudioSource menuAudioSource;
    public AudioClip clickSound;
    public AudioClip heartRefillSound;

    void Start()
    {
        InteriorCloseBtnText.text = CommonData.languageManager.GetTextValue("Btn.Exit");
        FurnitureTabBtnText.text = CommonData.languageManager.GetTextValue("Btn.Furniture");
        FurnitureTrashBtnText.text = CommonData.languageManager.GetTextValue("Btn.Delete");
        FurnitureRemoveBtnText.text = CommonData.languageManager.GetTextValue("Btn.Remove");
        FurnitureOkBtnText.text = CommonData.languageManager.GetTextValue("Btn.OK");
        FurnitureCancelBtnText.text = CommonData.languageManager.GetTextValue("Btn.Cancel");

        menuAudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // The back-key check runs only when the platform setting is Android. Pressing Escape there
        // does exactly what the exit button does, including loading the main scene.
        if (Common.FLATFORM_NUM == Common.FLATFORMKIND.FLATFORMKIND_ANDROID)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickCloseTab();
            }
        }
    }

    void LateUpdate()
    {

    }
    /// <summary>
    /// Returns true when either the furniture list or the control panel is active. The check is
    /// identical to IsEnableMainPanelInterior.
    /// </summary>
    public bool IsEnableMainPanelElement()
    {
        if (furnitureScrollView.activeSelf || furnitureControll.activeSelf)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 가구 스크롤뷰나 가구 조작 판넬이 열려 있는지 확인
    /// </summary>
    public bool IsEnableMainPanelInterior()
    {
        if (furnitureScrollView.activeSelf || furnitureControll.activeSelf)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 가구 스크롤뷰가 열려 있는지 확인
    /// </summary>
    public bool IsEnableMainPanelCamera()
    {
        // Only the list counts here, so an open control panel alone yields false.
        if (furnitureScrollView.activeSelf)
        {
            return true;
        }

        return false;
    }

    public void DisableMainPanelElement()
    {
        furnitureScrollView.SetActive(false);
        furnitureControll.SetActive(false);
    }

    public void OnEnableMainMenu()
    {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();
        CommonData.mainPlayerLimitDate = Time.time;
        furnitureControll.SetActive(false);
    }

    public void OnEnableMainInterior()
    {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();
        CommonData.mainPlayerLimitDate = Time.time;
        furnitureControll.SetActive(false);
    }

    public void OnEnableMainFurniture()
    {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();
        CommonData.mainPlayerLimitDate = Time.time;
        // Of the four OnEnable/OnDisable handlers, this is the only one that shows the control
        // panel; the other three hide it.
        furnitureControll.SetActive(true);
    }

    public void OnDisableMain()
    {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();
        CommonData.mainPlayerLimitDate = Time.time;
        furnitureControll.SetActive(false);
    }

    public void OnClicFurnitureTab()
    {
        // 가구 탭을 열었을 때 다른 펼쳐진 탭이 있다면 우선 다 닫아준다
        bool wasOpen = furnitureScrollView.activeSelf;
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();
        CommonData.mainPlayerLimitDate = Time.time;
        // wasOpen is read before this call because the call clears the list. Without it, the
        // toggle would always reopen. Example: list open gives wasOpen true, so both panels close
        // and the list stays closed; list closed gives wasOpen false, so the control panel closes
        // and the list opens.
        DisableMainPanelElement();
        furnitureScrollView.SetActive(!wasOpen);
    }

    /// <summary>
    /// 나가기 버튼 클릭
    /// </summary>
    public void OnClickCloseTab()
    {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();
        CommonData.mainPlayerLimitDate = Time.time;
        // The stage record and the scene name both come from STAGES_MAIN, so the stored stage
        // matches the scene being loaded.
        CommonData.SetStageCurrent(Common.STAGES.STAGES_MAIN);
        SceneManager.LoadScene(Common.GetStageKindName(Common.STAGES.STAGES_MAIN));
    }

    // 가구 진입
    public void OnClickFurniture()
    {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();
        CommonData.mainPlayerLimitDate = Time.time;
        // Entering furniture editing leaves only the control panel visible.
        // OnClickFurnitureControl below restores the tabs and the list and hides the controls.
        interiorTabs.SetActive(false);
        furnitureScrollView.SetActive(false);
        furnitureControll.SetActive(true);
    }

    // 가구 탈출
    public void OnClickFurnitureControl()
    {
        menuAudioSource.clip = clickSound;
        menuAudioSource.Play();
        CommonData.mainPlayerLimitDate = Time.time;
        interiorTabs.SetActive(true);
        furnitureScrollView.SetActive(true);
        furnitureControll.SetActive(false);
    }
}
