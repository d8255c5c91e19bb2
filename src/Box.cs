/*
 * Runs a one-time unlock minigame on a chest that holds either a random furniture item or a
 * potion. Start picks the contents and may hide the box. Touching the box while it is locked opens
 * the event UI, holds the unit and starts a chain of flags that Update steps through in order. The
 * steps are a 2 second pause, a sweeping marker the player stops with Fire1, a check of that
 * marker against the safe zone that grants or refuses the reward, and a final press that closes
 * the UI and returns the unit to idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class Box : MonoBehaviour {

    public GameObject boxEvent;
    public GameObject boxImage;
    public GameObject boxBase;
    public GameObject boxBaseSafe;
    public GameObject boxBaseTiming;
    public GameObject boxReward;
    public Image boxRewardImage;
    public Text boxDesc;
    public GameObject boxUnlock;
    public GameObject boxLock;

    private float timeStart;
    private bool enableStart;
    private bool enableTiming;
    private bool enableTouch;
    private bool enableReward;

    private int kindFurniture = Common.HOUSE_INTERIOR_FURNITURE_KIND_NULL;
    private string imagePath;
    private string furnitureName;

    // パーティクル用
    public Camera CharacterCamera;
    public GameObject OpeningEffect;
    public GameObject OpenSeccessEffect;

    /// <summary>
    /// Kept so the success effect can destroy the opening effect before it spawns its own.
    /// </summary>
    private Object ClonedOpeningEffect;

    void Start()
    {
        //家具出現
        int candidateKind = Random.Range(Common.HOUSE_INTERIOR_FURNITURE_KIND_MIN, Common.HOUSE_INTERIOR_FURNITURE_KIND_MAX);
        // The candidate kind is kept only when a roll from 0 to 99 is above the value
        // GetFurnitureKindPickPercent returns for it. Otherwise the box holds a potion, marked by
        // the null furniture kind.
        if (Common.GetFurnitureKindPickPercent(candidateKind) < Random.Range(0, 100))
        {
            kindFurniture = candidateKind;
            imagePath = CommonData.PathFurnitureImage(kindFurniture);
            furnitureName = Common.GetfurnitureKindName(kindFurniture);
        }
        else
        {
            kindFurniture = Common.HOUSE_INTERIOR_FURNITURE_KIND_NULL;
            imagePath = "Image/Icon/IconPotionPurple";
            furnitureName = "Potion";
        }

        //50%の確率で出現
        if (Random.Range(0, 100) > 50)
        {
            // Rolls from 51 to 99, which are 49 of the 100 values, deactivate the box before
            // anything can touch it.
            this.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        //遊び
        if (enableStart)
        {
            // Two seconds after the touch, the timing bar appears and the marker starts moving.
            if (timeStart + 2 < Time.time)
            {
                enableStart = false;
                enableTiming = true;
                boxBase.SetActive(true);
            }
        }
        //UnlockTouchが動いている状態
        else if (enableTiming)
        {
            // Sin ranges from -1 to 1, so markerPos sweeps from 0 to 0.95 and the 0.05-wide marker
            // always stays inside 0 to 1. At sin = 1 the marker spans 0.95 to 1.0.
            float markerPos = (Mathf.Sin(Time.time * 2.0f) + 1) * 0.475f;
            boxBaseTiming.GetComponent<RectTransform>().anchorMin
                = new Vector2(markerPos, 0);
            boxBaseTiming.GetComponent<RectTransform>().anchorMax
                = new Vector2(markerPos + 0.05f, 1);

            if (Input.GetButtonDown("Fire1"))
            {
                // The marker stops at the anchors set this frame, and the check runs on the next
                // frame.
                enableTiming = false;
                enableTouch = true;
            }

        }
        //判定処理
        else if (enableTouch)
        {
            // Success needs the whole marker inside the safe zone, comparing the anchor x values
            // of both, which lie in parent units from 0 to 1.
            Vector2 safeMin = boxBaseSafe.GetComponent<RectTransform>().anchorMin;
            Vector2 safeMax = boxBaseSafe.GetComponent<RectTransform>().anchorMax;
            Vector2 timingMin = boxBaseTiming.GetComponent<RectTransform>().anchorMin;
            Vector2 timingMax = boxBaseTiming.GetComponent<RectTransform>().anchorMax;

            //判定成功
            if (safeMin.x <= timingMin.x && timingMax.x <= safeMax.x)
            {
                // パーティクル表示
                this.ShowOpenSeccessEffect(this.transform.position);

                //家具テーブルへ登録
                if (Common.CheckFurnitureKindNum(kindFurniture))
                {
                    // This branch runs only when kindFurniture passes CheckFurnitureKindNum. A
                    // full furniture store or a failed PickFurniture shows a message and grants
                    // nothing, though the box image is still hidden below.
                    if (CommonData.saveData.CheckFurniturFull())
                    {
                        boxDesc.text = CommonData.languageManager.GetTextValue("FurnitureFull");
                    }
                    else if (CommonData.PickFurniture(kindFurniture))
                    {
                        boxReward.SetActive(true);
                        boxRewardImage.gameObject.SetActive(true);
                        boxDesc.text = CommonData.languageManager.GetTextValue(furnitureName);
                    }
                    else
                    {
                        boxDesc.text = CommonData.languageManager.GetTextValue("OpeningFailed");
                    }
                }
                //ポーション入手
                else
                {
                    CommonData.IncPotion(Common.COLLECT_POSION_PURPLE_INC);
                    boxReward.SetActive(true);
                    boxRewardImage.gameObject.SetActive(true);
                    boxDesc.text = CommonData.languageManager.GetTextValue("Potion") + " x 3";
                }

                boxImage.SetActive(false);
            }
            //判定失敗
            else
            {
                boxDesc.text = CommonData.languageManager.GetTextValue("OpeningFailed");
            }
            // Both outcomes move on to the reward step, so this block runs once per opening.
            enableTouch = false;
            enableReward = true;
        }
        //情報表示
        else if (enableReward)
        {
            // GetButtonDown is true only on the frame of a new press, so the press that stopped
            // the marker cannot also close the panel.
            if (Input.GetButtonDown("Fire1"))
            {
                enableReward = false;
                // Returns the unit to idle, undoing the hold set when the box was touched.
                CommonData.unitState = Common.STATE_IDLE;
                boxEvent.SetActive(false);
                boxBase.SetActive(false);
                boxReward.SetActive(false);
                boxDesc.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts the minigame when a collider tagged PLAYER hits the box while boxLock is active.
    /// boxLock is switched off below, so each box can open only once.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        //ロック解除始動
        if (boxLock.activeSelf
            && coll.gameObject.tag.ToString() == "PLAYER")
        {
            if (boxRewardImage != null && imagePath != null)
            {
                // The reward sprite is loaded now but stays hidden until a successful check.
                boxRewardImage.sprite = (Resources.Load<Sprite>(imagePath));
            }
            boxDesc.text = string.Empty;

            timeStart = Time.time;
            enableStart = true;
            CommonData.unitState = Common.STATE_HOLD;
            boxEvent.SetActive(true);
            boxImage.SetActive(false);
            boxBase.SetActive(false);
            boxReward.SetActive(false);
            boxRewardImage.gameObject.SetActive(false);
            boxDesc.gameObject.SetActive(true);
            boxLock.SetActive(false);
            boxUnlock.SetActive(true);

            // パーティクル表示
            this.ShowOpeningEffect(this.transform.position);

        }
    }

    // アンロックボックスパーティクル
    private void ShowOpeningEffect(Vector3 position)
    {
        // Only the latest instance is kept, and ShowOpenSeccessEffect destroys it on success.
        ClonedOpeningEffect = Instantiate(OpeningEffect, position, OpeningEffect.transform.rotation);
    }
    private void ShowOpenSeccessEffect(Vector3 position)
    {
        if (ClonedOpeningEffect != null)
        {
            // The opening effect is removed before the success effect is spawned. The success
            // effect's own instance is not tracked.
            Destroy(ClonedOpeningEffect);
        }
        Instantiate(OpenSeccessEffect, position, OpenSeccessEffect.transform.rotation);
    }

}
