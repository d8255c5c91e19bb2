/*
 * Turns mouse or touch input into turning, speed changes and jumps for the player, and ends the
 * stage when energy runs out or the player drops too low. Update runs the input, movement and
 * energy steps in a fixed order each frame, and they all share CommonData state such as
 * heightPower, unitState and stageDie. Height power acts as forward speed: taps raise it, downward
 * swipes lower it, and it recovers every frame. Jumps set the state through
 * CharacterAni.ModifyState so that the animation script reacts.
 */
using UnityEngine;

public class Character : MonoBehaviour {

	public static readonly int PLAYER_DIRECT_STAND	= 0;
	public static readonly int PLAYER_DIRECT_FRONT	= 1;
	public static readonly int PLAYER_DIRECT_BACK	= 2;

	private Transform trsf;

	public int direct = PLAYER_DIRECT_STAND;

	public	float	moveIdentificationX = Screen.width	* 0.2f;
	public	float	moveIdentificationY = Screen.height	* 0.2f;

	public	float	jumpPower	= 100.0f;
	public	float	jumpDate	= 0.0f;
	public	float	recoveryPower	= -0.5f;

	public	bool	isTouch				= false;
	public	bool	isTouchDelta		= false;
	public	bool	isTouchJump			= false;
	public	bool	isUp				= false;
	public	bool	isDown				= false;
	public	float	touchStart			= 0.0f;
	public	Vector3	touchStartVec		= new Vector3(0f, 0f, 0f);
	public	Vector3	touchMoveVec		= new Vector3(0f, 0f, 0f);
	public	Vector3	touchMovedVec		= new Vector3(0f, 0f, 0f);
	public	Vector3	touchMovingVec		= new Vector3(0f, 0f, 0f);
	public	Vector3	defenceAngle		= new Vector3(0f, 0f, 0f);
	public	Vector3	rainAngle			= new Vector3(0f, 0f, 0f);
	public	Vector3	applyMovingAngle	= new Vector3(0f, 0f, 0f);

	public	string	msg = "Hello";

	public	Defence	defence;
	public	RainBend	rain;

	public	AudioClip	gotFruitSound;
	public	AudioClip	gotPotionSound;

	void Start() {
		trsf = GetComponent<Transform>();
		CommonData.CreatePersistentData();
	}

	void Update() {
		UpdateTouch();
		UpdateMove();
		UpdateEnergy();
		CheckEenrgy();
		CheckDrop();
	}

	void OnMouseDown() {
	}

	void OnCollisionEnter(Collision coll) {
		if (coll.gameObject.tag.ToString() == "BUILDENTRANCE") {
			CommonData.houseBuildShow = false;
		} else if (coll.gameObject.tag.ToString() == "BUILDEXIT") {
			CommonData.houseBuildShow = true;
		} else if (coll.gameObject.tag.ToString() == "Sea") {
			// Touching the sea puts the player back at the start and clears both velocities, so no
			// momentum carries over.
			transform.position = Common.MAIN_PLAYER_START;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}
	}

	void ControlTouch() {
		if (Input.GetButtonDown("Fire1")) {
			isTouch = true;
			touchStart = Time.time;
			touchStartVec = Input.mousePosition;
			touchMoveVec = Input.mousePosition;
			touchMovedVec = Input.mousePosition;
		}
	}

	void UpdateTouch () {
		// While height power is disabled, input is ignored, speed is held at zero and the recovery
		// at the end of this method is skipped.
		if (!CommonData.IsEnableHeightPower()) {
			CommonData.ZeroHeightPower();
			return;
		}

		if (Input.GetButtonDown("Fire1")) {
			isTouch = true;
			isTouchDelta = false;
			isTouchJump = false;
			isUp = false;
			isDown = false;
			touchStart = Time.time;
			touchStartVec = Input.mousePosition;
			touchMoveVec = Input.mousePosition;
			touchMovedVec = Input.mousePosition;
		}
		if (Input.GetButton("Fire1")) {
			// The previous position is shifted before the new one is read, so touchMovingVec is
			// the drag for this frame only, not the total since the press.
			touchMovedVec = touchMoveVec;
			touchMoveVec = Input.mousePosition;
			touchMovingVec = touchMoveVec - touchMovedVec;

			applyMovingAngle.y = touchMovingVec.x * Common.MOVE_POWER_WIDTH;
			// The yaw turn applies only when this frame's drag is more horizontal than vertical.
			// The rotation setting flips its direction.
			if (isTouch && Mathf.Abs(touchMovingVec.x) > Mathf.Abs(touchMovingVec.y)) {
				if (CommonData.GetSettingRotation()) {
					transform.eulerAngles -= applyMovingAngle;
				} else {
					transform.eulerAngles += applyMovingAngle;
				}
			}
		}
		if (Input.GetButtonUp("Fire1")) {
			Vector3		touchEndVec = Input.mousePosition;
			Vector3		swipeVec	= touchEndVec - touchStartVec;
			float		len		= swipeVec.magnitude;
			float		span	= Time.time - touchStart;
			Vector2		vecHV;
			vecHV.x		= touchEndVec.x / Screen.width;
			vecHV.y		= touchEndVec.y / Screen.height;

			// On a 1000x2000 screen, a tap is a release within 0.2 s and less than 50 px from the
			// press. The jump zone is x 400–600 and y 0–300 from the bottom. A swipe needs more
			// than 120 px of mostly vertical travel within 0.5 s.
			isTouchDelta	= span < 0.2f && len < Screen.width * 0.05f;
			isTouchJump		= (0.4f <= vecHV.x && vecHV.x <= 0.6f && 0f <= vecHV.y && vecHV.y <= 0.15f);
			isUp			= span < 0.5f && swipeVec.y > Screen.height * 0.06f && Mathf.Abs(swipeVec.x) < Mathf.Abs(swipeVec.y);
			isDown			= span < 0.5f && swipeVec.y < - Screen.height * 0.06f && Mathf.Abs(swipeVec.x) < Mathf.Abs(swipeVec.y);

			if (Common.CheckStageKind(CommonData.stageCurrentEnum) && isTouchDelta && isTouchJump && CheckJumpTime()) {
				GetComponent<Rigidbody>().AddForce(Vector3.up * Common.JUMP_POWER, ForceMode.Impulse);
				CharacterAni.ModifyState(Common.STATE_JUMP);
				jumpDate = Time.time;
			}

			// A tap outside the jump zone raises height power instead of jumping.
			if (isTouchDelta && ! isTouchJump) {
				CommonData.IncHeightPower();
			}

			if (isDown) {
				CommonData.DecHeightPower();
			}

			if (isUp && CheckJumpTime()) {
				GetComponent<Rigidbody>().AddForce(Vector3.up * Common.JUMP_POWER, ForceMode.Impulse);
				CharacterAni.ModifyState(Common.STATE_JUMP);
				jumpDate = Time.time;
			}

			isTouch = false;
			isTouchDelta = false;
			isTouchJump = false;
			isUp = false;
			isDown = false;
			touchStartVec = Input.mousePosition;
			touchMoveVec = Input.mousePosition;
			touchMovedVec = Input.mousePosition;
		}

		CommonData.RecoveryHeightPower();
	}

	void UpdateMove() {
		if (CommonData.unitState == Common.STATE_WALK || CommonData.unitState == Common.STATE_RUN
			|| CommonData.unitState == Common.STATE_JUMP) {
			// heightPower scales the forward step, so zero power means no movement even in a
			// moving state. CharacterAni turns WALK and JUMP back to IDLE once it plays their
			// clip.
			trsf.Translate(Vector3.forward * CommonData.heightPower * Time.deltaTime * Common.MOVE_SPEED, Space.Self);
		}
	}

	void UpdateEnergy() {
		CommonData.UpdateEnergy();
	}

	void CheckEenrgy() {
		// The stageDie check makes the save and the fall happen once. CheckDrop shares the same
		// flag, so whichever check fires first ends the stage.
		if (! CommonData.stageDie && CommonData.energy <= Common.ENERGY_MIN) {
			CommonData.WriteSaveFile();
			CommonData.stageDie = true;
			CommonData.unitState = Common.STATE_FALL;
		}
	}

	void CheckDrop() {
		if (! CommonData.stageDie) {
			if (transform.position.y < Common.HEIGHT_SAFE) {
				CommonData.WriteSaveFile();
				CommonData.stageDie = true;
				CommonData.unitState = Common.STATE_FALL;
			}
		}
	}

	bool CheckJumpTime() {
		// This is the cooldown between jumps. For example, with jumpDate 10.0 and a delay of 1.0,
		// a jump is allowed only once Time.time passes 11.0.
		if (jumpDate + Common.JUMP_DELAY_TIME < Time.time) {
			return true;
		} else {
			return false;
		}
	}

	bool CheckJumpGround() {
	    RaycastHit 	hit;

	    // The player counts as grounded only if something within 0.9 units straight below is
	    // tagged Ground.
	    if (Physics.Raycast(transform.position, Vector3.down, out hit, 0.9f)) {
			if (hit.transform.tag == "Ground") {
				return true;
			}
	   	}
		return false;
	}
}
