/*
 * Makes a circle pulse: TouchCircle sets its scale to 1.5, and Update then shrinks it each frame
 * through Common.safeDataFloatDec with a step of 1.5 times frame time.
 */
using UnityEngine;

public class BattleCircleImage : MonoBehaviour {
	float imageScale;
	Vector3 imageScaleVec = new Vector3(0, 0, 0);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Shrinking stops at 1 or below.
		if(transform.localScale.x > 1){
			imageScale = Common.safeDataFloatDec(transform.localScale.x, 1, 2, 1.5f * Time.deltaTime);
			imageScaleVec.x = imageScale;
			imageScaleVec.y = imageScale;
			imageScaleVec.z = imageScale;
			this.transform.localScale = imageScaleVec;
				
		}

		}
	public void TouchCircle() {
		imageScaleVec.x = 1.5f;
		imageScaleVec.y = 1.5f;
		imageScaleVec.z = 1.5f;
		this.transform.localScale = imageScaleVec;
		
	}
}
