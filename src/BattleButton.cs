/*
 * Each frame, shrinks this object's uniform scale through Common.safeDataFloatDec and passes the
 * result, with order, to the BattleManager that Start finds by name.
 */
using UnityEngine;

public class BattleButton : MonoBehaviour {
	BattleManager battleManager;
	public int order;
	float imageScale;
	Vector3 imageScaleVec = new Vector3(0, 0, 0);
	
	void Start () {
		battleManager = GameObject.Find("BattleManager").GetComponent<BattleManager>();
	}
	
	// Update is called once per frame
	void Update () {

		// At zero or below, updates and reports stop.
		if(transform.localScale.x > 0){
			imageScale = Common.safeDataFloatDec(transform.localScale.x, 0, 2, 1 * Time.deltaTime);
			imageScaleVec.x = imageScale;
			imageScaleVec.y = imageScale;
			imageScaleVec.z = imageScale;
			this.transform.localScale = imageScaleVec;
			battleManager.SetRhythmScale(order, imageScale);
			
		}

		}
}
