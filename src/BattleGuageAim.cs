/*
 * Animates a gauge bar from its last settled value toward a target set by SetAimValue, over a time
 * window that starts at that call. Update acts only while the shown value differs from the start
 * value or the target. It asks Common.safeDataIntAim for the value at the current time and resizes
 * and moves the bar to match. Once the shown value equals the target, that value becomes the start
 * of the next animation.
 */
using UnityEngine;

public class BattleGuageAim : MonoBehaviour {

    public GameObject frame;

    private int maxValue = 0;
    private int nowValue = 0;
    private int ingValue = 0;
    private int aimValue = 0;
    private float aimStartTime = 0;
    /// <summary>
    /// Length of each animation window, in the same seconds as Time.time.
    /// </summary>
    private float aimDuringTime = BattleManager.BATTLE_AIM_TIME;

    private Vector3 posVec3 = new Vector3(0, 0, 0);
    private Vector3 scaleVec3 = new Vector3(0, 0, 0);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // 変化時処理
        if (this.ingValue != this.nowValue || this.ingValue != this.aimValue)
        {
            float barScale = 0;
            float barHalf = 0;

            this.ingValue = Common.safeDataIntAim(
                this.nowValue, aimValue, this.aimStartTime, (this.aimStartTime + this.aimDuringTime), Time.time);

            // スケール
            barScale = (float)this.ingValue / (float)this.maxValue;

            // Example: maxValue 100 and ingValue 40 give barScale 0.4 and barHalf 0.2, so x
            // becomes frame.x - 0.3. Since x minus barScale/2 equals frame.x - 0.5 for every
            // value, the bar's left side stays fixed while it grows or shrinks.
            barHalf = barScale / 2;

            this.posVec3 = this.frame.transform.position;
            this.scaleVec3 = this.gameObject.transform.localScale;

            this.posVec3.x = this.posVec3.x + barHalf - 0.5f;
            this.posVec3.y = this.posVec3.y + 0.1f;
            this.scaleVec3.x = barScale;

            this.transform.position = this.posVec3;
            this.transform.localScale = this.scaleVec3;
        
            if (this.aimValue == this.ingValue)
            {
                // nowValue changes only here, so a SetAimValue call in mid-animation restarts from
                // the previous settled value, not from the one on screen.
                this.nowValue = this.ingValue;
            }
        }

	}

    public void SetAimValue(int max, int aim)
    {
        // max must be above zero, because Update divides by it.
        this.maxValue = max;
        this.aimValue = aim;
        this.aimStartTime = Time.time;
    }

}
