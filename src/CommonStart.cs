/*
 * Runs the startup splash and the first data setup, then leaves for the Loading scene. Start loads
 * the saved data, settings and purchasing, checks the Android expansion files and asks the server
 * for the time. It also starts LifeCycleRoutine, which sets the timed flags (isStarted, showtype,
 * isCycleRoutineComplete) that Update and LateUpdate read. Update fades both logo images in, then
 * out. LateUpdate changes scene only once the routine has finished with no error message and
 * CommonData.timeInfo holds a valid server timestamp. With the default delays, the logo appears at
 * 3 s, starts fading out at 6 s and the routine ends at 9 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class CommonStart : MonoBehaviour
{
	public UnityEngine.UI.Image CyvovioImage;
	public UnityEngine.UI.Image StormImage;
	public UnityEngine.UI.Text ErrorText;
	AudioSource LogoSound;

	public float startDelayTime = 3f;

	/// <summary>
	/// 1 fades the logo in and 2 fades it out. LifeCycleRoutine increments it once, after
	/// DisappearTime.
	/// </summary>
	private int showtype = 1;
	private float DisappearTime = 3f;

	private float QuitTime = 3f;

	private bool isStarted;
	private float alpha;
	private bool isCycleRoutineComplete;

	/// <summary>
	/// Stays empty unless CheckAndroidObbFile fills it. Any text here stops the splash at the error
	/// message instead of finishing.
	/// </summary>
	private string errorMsgString = string.Empty;

	// Use this for initialization
	void Start ()
	{
				LogoSound = GetComponent<AudioSource> ();
				// alpha starts at its default 0, so both images begin invisible until the routine
				// sets isStarted.
				CyvovioImage.color = new Color (255, 255, 255, alpha);
				StormImage.color = new Color (255, 255, 255, alpha);
				CheckAndroidObbFile ();
				StartCoroutine (LifeCycleRoutine ());

				// 名簿を初期化
				CommonData.MakePart ();
				// 永続データ初期化
				CommonData.CreatePersistentData ();
				// デバイスの言語状態から使用言語をピックアップ。
				CommonData.CheckDeviceLanguage ();
		
				// Purchaserの初期化
				Purchaser.Instance.Initialize ();

				// 時間取得
				CommonWWW.Instance().GetTimePost();
	}

	// Update is called once per frame
	void Update ()
	{
				if (isStarted) {
						if (showtype == 1) {
								// At 0.5 per second, with bounds 0 and 1 passed, a full fade takes
								// 2 seconds, which fits inside the 3-second DisappearTime.
								alpha = Common.safeDataFloatInc (alpha, 0, 1, 0.5f * Time.deltaTime);
						} else {
								alpha = Common.safeDataFloatInc (alpha, 0, 1, -0.5f * Time.deltaTime);
						}
						CyvovioImage.color = new Color (255, 255, 255, alpha);
						StormImage.color = new Color (255, 255, 255, alpha);
						StormImage.transform.Rotate (0, 0, 0.4f);
				}
	}

	void LateUpdate ()
	{
		// Both conditions are needed: the splash must be over and the time request started in
		// Start must have stored a successful reply.
		if (isCycleRoutineComplete && CommonData.timeInfo.IsServerTimestamp()) {
				// A saved stage other than STAGES_NON means an existing game, so it resumes at the
				// main stage; otherwise the intro plays.
				if (CommonData.GetStage () != Common.STAGES.STAGES_NON) {
						CommonData.SetStageCurrent (Common.STAGES.STAGES_MAIN);
						SceneManager.LoadScene ("Loading");
				} else {
						CommonData.SetStageCurrent (Common.STAGES.STAGES_INTRO);
						SceneManager.LoadScene ("Loading");
				}
		}
	}

	IEnumerator LifeCycleRoutine ()
	{
			yield return new WaitForSeconds (startDelayTime);
			
			isStarted = true;
			LogoSound.Play ();
			
			yield return new WaitForSeconds (DisappearTime);
			showtype++;
			
			yield return new WaitForSeconds (QuitTime);
			
			// Only this check decides between showing the error and letting LateUpdate leave the
			// scene.
			if (errorMsgString.Length > 0) {
					ErrorText.text = errorMsgString;
			} else {
					
					isCycleRoutineComplete = true;
			}
	}
	
	void CheckAndroidObbFile ()
	{
		// Off Android, the error is set at once, so the splash ends on that message.
		if (!GooglePlayDownloader.RunningOnAndroid ()) {
						errorMsgString = CommonData.languageManager.GetTextValue ("Error.NotAndroidDevice");
						return;
				}

		string expPath = GooglePlayDownloader.GetExpansionFilePath ();
		if (expPath == null) {
			errorMsgString = CommonData.languageManager.GetTextValue ("Error.ExternalStorageNotAvailable");
		} else { 
			string main = GooglePlayDownloader.GetMainOBBPath (expPath);
			string patch = GooglePlayDownloader.GetPatchOBBPath (expPath);

			// If either the main or the patch expansion file is missing, a download is started.
			// The splash is not held back for it.
			if (main == null || patch == null) {
				GooglePlayDownloader.FetchOBB ();
			}
		}
	}
}
