/*
 * Loading screen: Start tints the logo fill with a random entry of loadingColors, which must not
 * be empty, and starts a coroutine that loads CommonData.stageCurrentName asynchronously. The fill
 * rises 0.02 per frame toward the load progress, so 0 to 1 takes at least 50 frames, and the new
 * scene is activated only after it reaches 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageLoading : MonoBehaviour
{    
    public Image LogoFillImage;

    // 알파값 체크용 변수
    float alphaDirection = 1.0f;
    float alpha;

    public Color[] loadingColors;

    void Start() {
        LogoFillImage.GetComponent<Image>().color = loadingColors[Random.Range(0, loadingColors.Length)];
        StartCoroutine(LoadToStage(CommonData.stageCurrentName));
    }
    
    void Update() {
        if (alpha <= 0.05f) {                        
            alphaDirection = 1.0f;
        } else if(alpha >= 0.95f) {
            alphaDirection = -1.0f;
        }
        alpha = Common.safeDataFloatInc(alpha, 0, 1.0f, alphaDirection * 1.5f * Time.deltaTime);     
    }
    
    IEnumerator LoadToStage(string stageName) {
        float displayProgress = 0;
        float toProgress = 0;

        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(stageName);
        // With activation held back, Unity stops progress at 0.9, which is why the loop below ends
        // there and the fill is finished separately.
        asyncOperation.allowSceneActivation = false;

        while (asyncOperation.progress < 0.9f) {
            toProgress = asyncOperation.progress;
            
            while (displayProgress < toProgress) {
                displayProgress += 0.02f;
                LogoFillImage.fillAmount = displayProgress;
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }

        toProgress = 1.0f;
        while(displayProgress < toProgress) {
            displayProgress += 0.02f;
            LogoFillImage.fillAmount = displayProgress;
            yield return new WaitForEndOfFrame();
        }
        
        asyncOperation.allowSceneActivation = true;
    }
}
