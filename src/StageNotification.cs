/*
 * Shows a rain warning: whenever alpha is exactly 0, LateUpdate checks CommonData.rainType and,
 * for acidic or poison rain, sets the localized text and alpha to 1, and Update fades it toward 0
 * and snaps it to 0 so that check can fire again, repeating the warning while the rain type stays.
 */
using UnityEngine;
using UnityEngine.UI;


public class StageNotification : MonoBehaviour
{
    public Text NotificationText;

    float alpha;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(alpha > 0) {
            alpha = Common.safeDataFloatInc(alpha, 0, 1.0f, -1.5f * Time.deltaTime);
        } else {
            alpha = 0;
        }

        // Color 값 할당
        NotificationText.GetComponent<Text>().color = new Color(249f / 255f, 147f / 255f, 255f / 255f, alpha);
    }

    private void LateUpdate()
    {
        if (alpha == 0)
        {
            if (CommonData.rainType == Common.RAIN_TYPE_ACIDIC)
            {
                NotificationText.text = CommonData.languageManager.GetTextValue("AcidRain");
                alpha = 1;
            }
            else if (CommonData.rainType == Common.RAIN_TYPE_POISON)
            {
                NotificationText.text = CommonData.languageManager.GetTextValue("PoisonRain");
                alpha = 1;
            }
        }
    }

    
}
