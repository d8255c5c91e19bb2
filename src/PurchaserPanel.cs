using UnityEngine;
using UnityEngine.UI;

public class PurchaserPanel : MonoBehaviour {

    public Text processingText;
    public Image stormImage;
    public float stormRotateSpeed = 2;

    // Use this for initialization
    void Start () {
        // 通信中文字
        this.processingText.text = CommonData.languageManager.GetTextValue("Processing");
	}
	
	// Update is called once per frame
	void Update () {
        // 車輪回転
        this.stormImage.transform.Rotate(0, 0, this.stormRotateSpeed);
	}

    /// <summary>
    /// Runs after Update each frame, so the panel hides as soon as the shared flag is cleared
    /// elsewhere; reactivating it is left to other code.
    /// </summary>
    void LateUpdate()
    {
        // 公開されてない場合非表示
        if (!CommonData.purchaserIsShow)
        {
            this.gameObject.SetActive(false);
        }
    }
}
