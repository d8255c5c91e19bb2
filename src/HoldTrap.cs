/*
 * Traps the player on contact and makes them press Fire1 repeatedly to break free. OnTriggerEnter
 * is gated by a 10 second cooldown; it plays a sound, spawns an effect, sets the character's hold
 * state, snaps the player to the trap's center and shows the escape UI. Update then animates the
 * prompt and fills a bar from the presses until touchedPower reaches touchedComplete, which sets
 * enableEnd. The CheckTrapped coroutine polls every 0.2 seconds, sees both flags set, and undoes
 * the trap by resetting the visuals, the power and the walking state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HoldTrap : MonoBehaviour {

    // 拘束イベント全体
    public GameObject holdTrapEvent;
    
    // 拘束イベント
    public GameObject holdTrapImage;
    public GameObject holdTrapBase;
    public GameObject holdTrapBaseSafe;
    public GameObject holdTrapBaseTiming;
    public GameObject holdTrapReward;
    public Image holdTrapRewardImage;
    public Text holdTrapDesc;

    // 拘束されるエフェクトオブジェクト
    public GameObject trapObject1;
    public GameObject trapObject2;

    // 音声制御
    private AudioSource holdTrapSound;

    // トラップ中
    private bool enableStart;
    
    // 脱出中
    private bool enableEnd;
    
    // スピン脱出成功判定時間
    public float touchedComplete = 1.0f;

    // スピン脱出タッチ力
    private float touchedPower;

    // トラップ効果を受けない時間
    private float triggerTime;

    // トラップ効果発動を抑制するトラップクールタイム
    public static readonly float HOLDTRAP_WAIT_TIME = 10.0f;

    // 文字演出ツメツメ位置
    private float descPosStart = 0.3f;

    // 文字演出ツメツメ位置
    private float descPosEnd = 0.2f;

    // 文字演出絶対位置
    private float descPosNow = 0.3f;
    
    /// <summary>
    /// Prefab that StaticSpawn places at the trap on each capture.
    /// </summary>
    public GameObject SturnSkillEffect;

    // Use this for initialization
    void Start()
    {
        // Fetched once and played on each capture, so this object needs an AudioSource.
        this.holdTrapSound = this.GetComponent<AudioSource>();

        // The coroutine's loop tests enabled, so it ends at its next check after this component is
        // disabled.
        StartCoroutine(CheckTrapped());
    }

    // Update is called once per frame
    void Update()
    {
        // 拘束効果終了
        if (enableStart && !enableEnd
            && this.touchedPower >= this.touchedComplete)
        {
            // This only flags the end. CheckTrapped does the cleanup up to about 0.4 seconds
            // later, given its two 0.2 second waits.
            this.enableEnd = true;
        }
        // 拘束中
        else if (enableStart && !enableEnd)
        {
            // 拘束抜け文字演出
            if (this.descPosNow < this.descPosEnd)
            {
                // The prompt drifts down 0.2 anchor units per second from 0.3 and snaps back once
                // it falls below 0.2, a loop of about half a second.
                this.descPosNow = this.descPosStart;
            }
            else
            {
                this.descPosNow -= 0.2f * Time.deltaTime;
            }
            holdTrapDesc.GetComponent<RectTransform>().anchorMin
                = new Vector2(0.1f, this.descPosNow);
            holdTrapDesc.GetComponent<RectTransform>().anchorMax
                = new Vector2(0.9f, this.descPosNow + 0.1f);

            // タッチ判定
            if (Input.GetButtonDown("Fire1"))
            {
                // Seven presses add 1.05, the fewest whose sum reaches the default touchedComplete
                // of 1.0.
                this.touchedPower += 0.15f;
            }

            // Passes the bounds 0 and 1.05 and a step of 0.3 per second, scaled to this frame.
            this.touchedPower = Common.safeDataFloatDec(
                this.touchedPower, 0.0f, 1.05f, (0.3f * Time.deltaTime));

            // The bar's right anchor follows touchedPower, so the fill shows progress toward
            // touchedComplete.
            holdTrapBaseTiming.GetComponent<RectTransform>().anchorMax
                = new Vector2(this.touchedPower, 1);
        }
    }

    // プレイヤーが触れている場合 動かし続ける限り常に発動
    void OnTriggerEnter(Collider coll)
    {
        // 拘束
        if (coll.gameObject.tag == "PLAYER" && (this.triggerTime + HOLDTRAP_WAIT_TIME) < Time.time)
        {
            //音声
            this.holdTrapSound.Play();
            
            // The cooldown is measured from capture, because triggerTime is set below. Since
            // triggerTime starts at 0, no capture happens in the first 10 seconds of Time.time.
            StaticSpawn();

            CharacterAni.ModifyState(Common.STATE_HOLD);

            // プレイヤーを動けない状態にして、動く床の中央にピタッとくっつく
            coll.gameObject.transform.position = new Vector3(this.transform.position.x, coll.gameObject.transform.position.y, this.transform.position.z);

            // エフェクト表示
            trapObject1.transform.Rotate(45, 0, 0);
            // The 45 degree tilt of trapObject1 above is undone by the -45 in CheckTrapped, so the
            // two angles must stay equal and opposite.
            trapObject2.SetActive(true);

            enableStart = true;
            enableEnd = false;
            // Restarts the prompt animation from its top position.
            this.descPosNow = descPosStart;

            holdTrapEvent.SetActive(true);
            holdTrapImage.SetActive(false);
            holdTrapBase.SetActive(true);
            holdTrapReward.SetActive(false);
            holdTrapRewardImage.gameObject.SetActive(false);
            holdTrapDesc.gameObject.SetActive(true);

            this.triggerTime = Time.time;
        }
    }

    /**
     * 計算終了判定ループ
     */
    private IEnumerator CheckTrapped()
    {
        // ループ
        while (this.enabled)
        {
            // 効果終了時
            if (enableStart && enableEnd)
            {
                // 0.2秒待機
                yield return new WaitForSeconds(0.2f);
                
                // The flags are cleared only after the 0.2 second wait. Update does nothing
                // meanwhile, because enableEnd is still set.
                enableStart = false;
                enableEnd = false;

                // 拘束表示を戻す
                trapObject1.transform.Rotate(-45, 0, 0);
                trapObject2.SetActive(false);

                // Resetting the power is required, or the next capture would end at once.
                touchedPower = 0;
                CharacterAni.ModifyState(Common.STATE_WALK);
                
                // 拘束効果終了を通知
                holdTrapEvent.SetActive(false);
                holdTrapDesc.gameObject.SetActive(false);
            }

            // 0.2秒待機
            yield return new WaitForSeconds(0.2f);
        }

        yield return null;
    }

    void StaticSpawn()
    {
        Instantiate(SturnSkillEffect, transform.position, SturnSkillEffect.transform.rotation);
    }
}
