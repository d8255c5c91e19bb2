/*
 * Knocks the player down on collision and stands them back up 1.5 seconds after the latest
 * contact. OnCollisionEnter sets the fall state and stamps the time. The CheckTouching coroutine
 * polls every 0.2 seconds and, once the player has been touched, waits until 1.5 seconds have
 * passed since that stamp before setting walk.
 */
using UnityEngine;
using System.Collections;

public class throwDown : MonoBehaviour {

    private bool isTouched;
    private float touchedTime;

	// Use this for initialization
	void Start () {

        StartCoroutine(CheckTouching());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "PLAYER")
        {
            CharacterAni.ModifyState(Common.STATE_FALL);
            this.isTouched = true;
            this.touchedTime = Time.time;
        }
    }

    /**
     * 計算終了判定ループ
     */
    private IEnumerator CheckTouching()
    {
        // ループ
        while (this.enabled)
        {
            // 接触中
            if (isTouched)
            {
                // 最後の接触から1.5秒待機
                while (this.touchedTime + 1.5f > Time.time)
                {
                    // Each new collision moves touchedTime forward, so repeated hits extend the
                    // wait.
                    yield return null;
                }

                this.isTouched = false;
                CharacterAni.ModifyState(Common.STATE_WALK);
            }

            // 0.2秒待機
            yield return new WaitForSeconds(0.2f);
        }

        yield return null;
    }
}
