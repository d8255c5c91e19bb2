/*
 * Makes the camera follow the shared unit transform when CommonData flags it, and otherwise a
 * fixed target. The intro stage uses a sky setup and every other stage uses a trailing one.
 */
using UnityEngine;

public class CharacterCamera : MonoBehaviour {

	public Transform trsfTarget;
	Transform trsf;
	public float forward;
	public float dist		= 5f;
	public float height		= 4f;
	public float dampTrace	= 100f;

	public float focusDist		= -3f;
	public float focusHeight	= 1.5f;
	public float focusUp		= 0.5f;

	void Start() {
		trsf = GetComponent<Transform>();
		if (CommonData.GetStageCurrentNum() == Common.STAGES.STAGES_INTRO) {
			SetCameraSky();
		} else {
			SetCameraNormal();
		}
	}

	void LateUpdate() {
		if (CommonData.unitPositionIs &&
			CommonData.unitPositionTrsf != null) {
			// A negative focusDist places the camera 3 units ahead of the unit and 1.5 up, facing
			// back at it. Lerp clamps its factor, so dampTrace 100 snaps into place at 100 fps or
			// lower, while 3 moves about 5% of the way per frame at 60 fps.
			trsf.position = Vector3.Lerp(trsf.position, CommonData.unitPositionTrsf.position - CommonData.unitPositionTrsf.forward * focusDist + Vector3.up * focusHeight, Time.deltaTime *dampTrace);
			trsf.LookAt(CommonData.unitPositionTrsf.position + Vector3.forward * forward + Vector3.up * focusUp);
		} else {
			trsf.position = Vector3.Lerp(trsf.position, trsfTarget.position - trsfTarget.forward * dist + Vector3.up * height, Time.deltaTime *dampTrace);
			trsf.LookAt(trsfTarget.position + Vector3.forward * forward);
		}
	}

	/// <summary>
	/// The camera sits just below the target and aims at it, so it looks straight up.
	/// </summary>
	public void SetCameraSky() {
		dist		= 0f;
		forward		= 0f;
		height		= -0.1f;
		dampTrace	= 100f;
	}

	public void SetCameraNormal() {
		dist		= 5f;
		forward		= 0f;
		height		= 4f;
		dampTrace	= 3f;
	}
}
