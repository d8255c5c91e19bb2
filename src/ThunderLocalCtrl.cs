/*
 * Strikes a fixed spot with lightning on a repeating timer and stuns the player if they stand
 * there. The ThunderAction coroutine waits, spawns two lightning bolts and checks a sphere around
 * the spot for the player. If the player is found, it plays a sound, keeps the fall state for
 * holdDuration, sets idle, and rests for restDuration before the next cycle.
 */
using UnityEngine;
using System.Collections;

public class ThunderLocalCtrl : MonoBehaviour {
    // 稲妻プレハブ
    public MyLightning Lightningpref;

    // 音声
    private AudioSource LocalThunderSound;

    /// <summary>
    /// Set by CheckLocalInPlayer, then read and cleared by ThunderAction.
    /// </summary>
    private bool isHold;

    // 稲妻エフェクト時間
    public float LightningDuration = 3.0f;

    // 雷にあたっていた場合の硬直時間
    public float holdDuration = 2.0f;

    // 硬直終了後の次の発動までの待機時間
    public float restDuration = 5.0f;

    // プレイヤーのダメージ判定の範囲
    public float DamageRange = 0.4f;

    // Use this for initialization
    void Start() {
        // 音声オブジェクト
        this.LocalThunderSound = this.GetComponent<AudioSource>();

        // 雷判定
        StartCoroutine(ThunderAction());
    }

    // Update is called once per frame
    void Update() {
    }

    /**
     * 雷判定ループ
     */
    private IEnumerator ThunderAction()
    {
        while (true)
        {
            // エフェクト間隔
            yield return new WaitForSeconds(LightningDuration);

            // 焦点に稲妻エフェクト発動
            Instantiate(Lightningpref, this.transform.position, Quaternion.identity);

            // 別角度から
            Instantiate(Lightningpref, this.transform.position, Quaternion.identity);

            // プレイヤーの判定確認
            this.CheckLocalInPlayer();

            // 硬直ステータス
            if (isHold)
            {
                // 音声
                this.LocalThunderSound.Play();

                // With the defaults, strikes come every 3 seconds when nothing is hit. After a hit
                // the next strike comes 10 seconds later: 2 seconds of hold, 5 of rest, then the
                // usual 3 second wait.
                yield return new WaitForSeconds(holdDuration);
                isHold = false;
                CharacterAni.ModifyState(Common.STATE_IDLE);
                yield return new WaitForSeconds(restDuration);
            }

            yield return null;
        }
    }

    private void CheckLocalInPlayer()
    {
        // DamageRange of 0.4 is the sphere radius, and any collider tagged PLAYER inside it
        // triggers the stun.
        Collider[] colliders = Physics.OverlapSphere(this.transform.position, this.DamageRange);
        foreach(Collider hit in colliders)
        {
            //範囲内にプレイヤーがいたら硬直させる
            if (hit.tag == "PLAYER")
            {
                CharacterAni.ModifyState(Common.STATE_FALL);
                isHold = true;
            }
        }
    }
}
