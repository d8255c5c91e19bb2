/*
 * Shows up to Common.MSG_MAX floating messages from CommonData's slot arrays, refreshed every
 * frame. A slot flagged in msgIsMsg activates its Text with the stored string. Each active Text
 * rises with the time since msgStartTime and is hidden, with its flag cleared, after 5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageContents : MonoBehaviour {

    public Text[] msgText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        this.UpdateMsg();
	}

    public void UpdateMsg()
    {
        // msgText must hold at least Common.MSG_MAX entries, one per slot.
        for (int cnt = 0; cnt < Common.MSG_MAX; cnt++)
        {
            if (CommonData.msgIsMsg[cnt])
            {
                msgText[cnt].gameObject.SetActive(true);
                msgText[cnt].text = CommonData.msgString[cnt];
            }

            if (msgText[cnt].gameObject.activeSelf)
            {
                CommonData.msgDiffTime[cnt] = Time.time - CommonData.msgStartTime[cnt];

                // Anchors rise 0.03 per second. At 2 seconds the text spans 0.76 to 0.81 in
                // height, and by the 5 second cutoff it has risen 0.15.
                msgText[cnt].GetComponent<RectTransform>().anchorMin
                    = new Vector2(0.05f, 0.7f + (CommonData.msgDiffTime[cnt] * 0.03f));
                msgText[cnt].GetComponent<RectTransform>().anchorMax
                    = new Vector2(0.95f, 0.75f + (CommonData.msgDiffTime[cnt] * 0.03f));
                msgText[cnt].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

                if (CommonData.msgDiffTime[cnt] > 5.0f)
                {
                    CommonData.msgIsMsg[cnt] = false;
                    msgText[cnt].gameObject.SetActive(false);
                    msgText[cnt].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                }
            }

        }
    }

}
