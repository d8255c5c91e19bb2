/*
 * Runs the tutorial as a state machine whose current step lives in CommonData.introState, shared
 * with other scripts such as IntroState, which sets a step on player collision. Start resets the
 * step to NON and hides the gauge and home button. Every LateUpdate then runs four passes in
 * order: the timed start from NON to RAIN1, periodic hint messages, narration text on a step
 * change, and the camera mode for the step. OnNarrationOk advances the steps that the narration
 * button closes, and on END records the next stages and loads the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroManager : MonoBehaviour
{

    public GameObject narrationPanel;
    public Text narrationText;
    public Text narrationButtonText;

    public GameObject gaugePanel;
    public GameObject homeButton;

    public CharacterCamera characterCamera;

    public AnimalAnimationCtrl animalAnimation;
    public Transform animalFocusTrsf;

    /// <summary>
    /// Both gaps are in seconds and are compared against Time.time.
    /// </summary>
    public static readonly double PRINT_TIME_GAP = 6.0f;
    public static readonly double RAIN_WAIT_TIME = 5.0f;
    /// <summary>
    /// Time.time at Start; UpdateIntroNon measures the RAIN_WAIT_TIME delay from here.
    /// </summary>
    private float rainWaitStart;

    /// <summary>
    /// Last step UpdateNarration acted on. It starts at NON, the same step Start sets, so the NON
    /// branch does not run on the first frame and the narration panel keeps its scene state until
    /// another step appears.
    /// </summary>
    private Common.INTROSTATE narratedState = Common.INTROSTATE.INTROSTATE_NON;

    void Start()
    {
        // Resetting here makes each scene entry restart the tutorial from NON, whatever step a
        // previous run left in CommonData.
        CommonData.SetIntroState(Common.INTROSTATE.INTROSTATE_NON);

        narrationButtonText.text = CommonData.languageManager.GetTextValue("Btn.OK");

        gaugePanel.SetActive(false);
        homeButton.SetActive(false);

        rainWaitStart = Time.time;
    }

    void Update()
    {

    }

    void LateUpdate()
    {
        // UpdateIntroNon runs first, so a step switched this frame is narrated and framed by the
        // camera in the same frame.
        UpdateIntroNon();

        UpdateMessage();
        UpdateNarration();
        UpdateCamera();
    }

    public void UpdateIntroNon()
    {
        // The comparison is strict: with rainWaitStart 2.0, the step becomes RAIN1 on the first
        // frame after 7.0, not at 7.0 exactly. Only NON is affected, so later steps never fall
        // back to RAIN1 here.
        if (
            CommonData.introState == Common.INTROSTATE.INTROSTATE_NON
            && rainWaitStart + RAIN_WAIT_TIME < Time.time
        )
        {
            CommonData.SetIntroState(Common.INTROSTATE.INTROSTATE_RAIN1);
        }
    }

    public void UpdateMessage()
    {
        // CommonData.printTime is shared, so the 6 s gap counts from whoever last stamped it. It
        // is restamped even in steps with no hint, so with printTime 10.0 the next check passes
        // only after 16.0, and a RUN, ROTATION or JUMP hint repeats at most every 6 s while that
        // step lasts.
        if (CommonData.printTime + PRINT_TIME_GAP < Time.time)
        {
            CommonData.printTime = Time.time;

            switch (CommonData.introState)
            {
                case Common.INTROSTATE.INTROSTATE_NON: break;
                case Common.INTROSTATE.INTROSTATE_RAIN1: break;
                case Common.INTROSTATE.INTROSTATE_RAIN2: break;
                case Common.INTROSTATE.INTROSTATE_RUN: CommonData.InputMsg(CommonData.languageManager.GetTextValue("Tutorial.Noti.Move")); break;
                case Common.INTROSTATE.INTROSTATE_FIRE: break;
                case Common.INTROSTATE.INTROSTATE_ROTATION: CommonData.InputMsg(CommonData.languageManager.GetTextValue("Tutorial.Noti.Turn")); break;
                case Common.INTROSTATE.INTROSTATE_ANIMAL1: break;
                case Common.INTROSTATE.INTROSTATE_ANIMAL2: break;
                case Common.INTROSTATE.INTROSTATE_JUMP: CommonData.InputMsg(CommonData.languageManager.GetTextValue("Tutorial.Noti.Jump")); break;
                case Common.INTROSTATE.INTROSTATE_RESCUED: break;
                case Common.INTROSTATE.INTROSTATE_END: break;
            }
        }
    }

    public void UpdateNarration()
    {
        // Acts only when the step differs from the last one seen, so the text is set once per
        // change and setting the same step again shows nothing new.
        if (narratedState != CommonData.introState)
        {
            narratedState = CommonData.introState;

            switch (CommonData.introState)
            {
                case Common.INTROSTATE.INTROSTATE_NON:
                    {
                        narrationPanel.SetActive(false);
                        narrationText.text = " ";
                        break;
                    }
                case Common.INTROSTATE.INTROSTATE_RAIN1:
                    {
                        narrationPanel.SetActive(true);
                        narrationText.text = CommonData.languageManager.GetTextValue("Tutorial.Narr01");
                        break;
                    }
                case Common.INTROSTATE.INTROSTATE_RAIN2:
                    {
                        narrationPanel.SetActive(true);
                        narrationText.text = CommonData.languageManager.GetTextValue("Tutorial.Narr02");
                        break;
                    }
                case Common.INTROSTATE.INTROSTATE_RUN:
                    {
                        narrationPanel.SetActive(true);
                        narrationText.text = CommonData.languageManager.GetTextValue("Tutorial.Narr03");
                        // No branch here hides the gauge again, so once RUN is reached it stays
                        // visible.
                        gaugePanel.SetActive(true);
                        break;
                    }
                case Common.INTROSTATE.INTROSTATE_FIRE:
                    {
                        narrationPanel.SetActive(true);
                        narrationText.text = CommonData.languageManager.GetTextValue("Tutorial.Narr04");
                        break;
                    }
                case Common.INTROSTATE.INTROSTATE_ROTATION:
                    {
                        narrationPanel.SetActive(true);
                        narrationText.text = CommonData.languageManager.GetTextValue("Tutorial.Narr05");
                        break;
                    }
                case Common.INTROSTATE.INTROSTATE_ANIMAL1:
                    {
                        narrationPanel.SetActive(true);
                        narrationText.text = CommonData.languageManager.GetTextValue("Tutorial.Narr06");
                        break;
                    }
                case Common.INTROSTATE.INTROSTATE_ANIMAL2:
                    {
                        narrationPanel.SetActive(true);
                        narrationText.text = CommonData.languageManager.GetTextValue("Tutorial.Narr07");
                        break;
                    }
                case Common.INTROSTATE.INTROSTATE_JUMP:
                    {
                        narrationPanel.SetActive(true);
                        narrationText.text = CommonData.languageManager.GetTextValue("Tutorial.Narr08");
                        break;
                    }
                case Common.INTROSTATE.INTROSTATE_RESCUED:
                    {
                        narrationPanel.SetActive(true);
                        narrationText.text = CommonData.languageManager.GetTextValue("Tutorial.Narr09");
                        break;
                    }
                case Common.INTROSTATE.INTROSTATE_END:
                    {
                        narrationPanel.SetActive(true);
                        narrationText.text = CommonData.languageManager.GetTextValue("Tutorial.Narr10");
                        // The home button is revealed only at END.
                        homeButton.SetActive(true);
                        break;
                    }
            }
        }
    }

    public void UpdateCamera()
    {
        // Runs every frame, not only on a change: the sky view for the three opening steps and the
        // normal view from RUN onward.
        switch (CommonData.introState)
        {
            case Common.INTROSTATE.INTROSTATE_NON:
                {
                    characterCamera.SetCameraSky();
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_RAIN1:
                {
                    characterCamera.SetCameraSky();
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_RAIN2:
                {
                    characterCamera.SetCameraSky();
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_RUN:
                {
                    characterCamera.SetCameraNormal();
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_FIRE:
                {
                    characterCamera.SetCameraNormal();
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_ROTATION:
                {
                    characterCamera.SetCameraNormal();
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_ANIMAL1:
                {
                    characterCamera.SetCameraNormal();
                    // ANIMAL1 repoints the shared unit position at animalFocusTrsf every frame,
                    // overriding what GuideTrigger writes there; ANIMAL2 clears the flag but
                    // leaves the transform as it was.
                    CommonData.unitPositionIs = true;
                    CommonData.unitPositionTrsf = animalFocusTrsf;
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_ANIMAL2:
                {
                    characterCamera.SetCameraNormal();
                    CommonData.unitPositionIs = false;
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_JUMP:
                {
                    characterCamera.SetCameraNormal();
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_RESCUED:
                {
                    characterCamera.SetCameraNormal();
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_END:
                {
                    characterCamera.SetCameraNormal();
                    break;
                }
            default: break;
        }

    }

    public void OnNarrationBack()
    {
        // Stamps the shared mainPlayerLimitDate with the current time, as the OK handler and the
        // mission click handlers do; it neither changes the step nor hides the panel.
        CommonData.mainPlayerLimitDate = Time.time;
    }

    public void OnNarrationOk()
    {
        CommonData.mainPlayerLimitDate = Time.time;

        // Only RAIN1, RAIN2, FIRE, ANIMAL1, ANIMAL2, RESCUED and END move on here; NON, RUN,
        // ROTATION and JUMP stay put and must be changed by other code, such as IntroState
        // colliders.
        switch (CommonData.introState)
        {
            case Common.INTROSTATE.INTROSTATE_NON:
                {
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_RAIN1:
                {
                    CommonData.SetIntroState(Common.INTROSTATE.INTROSTATE_RAIN2);
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_RAIN2:
                {
                    CommonData.SetIntroState(Common.INTROSTATE.INTROSTATE_RUN);
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_RUN:
                {
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_FIRE:
                {
                    CommonData.SetIntroState(Common.INTROSTATE.INTROSTATE_ROTATION);
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_ROTATION:
                {
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_ANIMAL1:
                {
                    CommonData.SetIntroState(Common.INTROSTATE.INTROSTATE_ANIMAL2);
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_ANIMAL2:
                {
                    CommonData.SetIntroState(Common.INTROSTATE.INTROSTATE_JUMP);
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_JUMP:
                {
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_RESCUED:
                {
                    CommonData.SetIntroState(Common.INTROSTATE.INTROSTATE_END);
                    // The animal is returned to idle as the tutorial reaches END.
                    animalAnimation.GoIdleState();
                    break;
                }
            case Common.INTROSTATE.INTROSTATE_END:
                {
                    // The stage values are written before the scene change; a non-async LoadScene
                    // completes after the current frame, so the rest of this method, including
                    // hiding the panel, still runs.
                    CommonData.SetStage(Common.STAGES.STAGES_MELLOWEEN);
                    CommonData.SetStageCurrent(Common.STAGES.STAGES_MAIN);
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
                    break;
                }
        }

        // The panel closes for every step, even those OK does not advance; when the step did
        // change, the next LateUpdate reopens it with the new narration.
        narrationPanel.SetActive(false);
    }

}
