/*
 * Displays an integer in this object's TextMesh, recomputed each frame by Common.safeDataIntAim
 * from nowValue, aimValue and a window of BATTLE_AIM_TIME seconds starting at SetAimValue.
 */
using UnityEngine;

public class BattleTextAim : MonoBehaviour {
	/*集計用*/
	private int nowValue;
	private int ingValue;
	private int aimValue;
	private float aimStartTime;
	private float aimDuringTime = BattleManager.BATTLE_AIM_TIME;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if(ingValue != nowValue || ingValue != aimValue){
			ingValue = Common.safeDataIntAim(nowValue, aimValue, aimStartTime, aimStartTime+aimDuringTime , Time.time);
			this.gameObject.GetComponent<TextMesh>().text = ingValue.ToString();
			// On arrival, the target becomes the next start.
			if(aimValue == ingValue){
				nowValue = ingValue;
			}
			
			
		}
	}
	public void SetAimValue(int aim){
		aimValue = aim;
		aimStartTime = Time.time;
		
	}
}
