/*
 * Each frame, plays the Animation clip that matches the shared CommonData.unitState and then
 * advances that state, so other scripts request animations just by setting the state.
 */
using UnityEngine;

public class CharacterAni : MonoBehaviour {

	Animation	ani;
	
	void Start () {
		ani = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		ModifyAnimation();
	}

	public static void ModifyState(int state) {
		CommonData.unitState = state;
	}

	public void ModifyAnimation() {
		if (CommonData.unitState == Common.STATE_NULL) {
		}
		else if (CommonData.unitState == Common.STATE_WALK) {
			ani.Play("run");
			// WALK and JUMP play their clip and drop to IDLE, which then keeps playing wait. FALL
			// and HOLD drop to NULL, which plays nothing further.
			CommonData.unitState = Common.STATE_IDLE;
		}
		else if (CommonData.unitState == Common.STATE_JUMP) {
			ani.Play("win");
			CommonData.unitState = Common.STATE_IDLE;
		}
		else if (CommonData.unitState == Common.STATE_FALL) {
			ani.Play("die");
			CommonData.unitState = Common.STATE_NULL;
		}
		else if (CommonData.unitState == Common.STATE_HOLD) {
			ani.Play("hurt");
			CommonData.unitState = Common.STATE_NULL;
		}
		else if (CommonData.unitState == Common.STATE_IDLE) {
			ani.Play("wait");
		}
		else {
			ani.Play("wait");
		}
	}
}
