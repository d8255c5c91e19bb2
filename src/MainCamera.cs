/*
 * Follows a target from behind and above with smoothing, and turns mouse drags or touches into
 * panning of that target and pinches into changes of follow distance and height. Update picks the
 * mouse path or the shared mobile path from Common.FLATFORM_NUM, and both paths return early while
 * interiorContents reports the main panel camera as enabled. Because panning moves trsfTarget
 * itself, the next LateUpdate pulls the camera after it.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
	// touch zoom --------------------

	public static readonly float MC_ZOOM_POWER = 2f / Common.BACK_SCREEN_RATIO_FLOAT;
	/// <summary>
	/// Clamp range for the per-frame change in pinch gap before it is scaled into a zoom step.
	/// </summary>
	public static readonly float MC_ZOOM_POWER_MIN = -10f;
	public static readonly float MC_ZOOM_POWER_MAX = 10f;
	
	// touch move --------------------
	
	public static readonly float MC_MOVE_POWER = 0.05f / Common.BACK_SCREEN_RATIO_FLOAT;
	/// <summary>
	/// Clamp range for each axis of the one-finger drag delta, in screen pixels per frame.
	/// </summary>
	public static readonly float MC_MOVE_POWER_MIN = -8f;
	public static readonly float MC_MOVE_POWER_MAX = 8f;

	// tracer --------------------
	
	public Transform trsfTarget;		// 따라 다닐 캐릭터
	private Transform trsf;			// 카메라 트랜스폼
	/// <summary>
	/// dist and height start from the START values; pinch zoom passes them to
	/// Common.safeDataFloatInc with the MIN and MAX bounds.
	/// </summary>
	public static readonly float MC_DIST_START = 3f;		// 거리
	public static readonly float MC_DIST_MIN = 10f;		// 거리
	public static readonly float MC_DIST_MAX = 25f;		// 거리
	public float dist = MC_DIST_START;						// 거리
	public float forward = 3f;						// 앞으로...
	/// <summary>
	/// Height-to-distance ratio: height starts at 3 × 0.75 = 2.25, and each zoom step applied to
	/// dist is applied to height at 0.75 of its size.
	/// </summary>
	public static readonly float MC_ANGLE = 0.75f;
	public static readonly float MC_HEIGHT_MIN = MC_DIST_MIN * MC_ANGLE;
	public static readonly float MC_HEIGHT_MAX = MC_DIST_MAX * MC_ANGLE;
	public float height = MC_DIST_START * MC_ANGLE;					// 높이
	public static readonly float MC_DAMPTRACE_MIN = 2f;		// 부드럽게
	public static readonly float MC_DAMPTRACE_MAX = 100f;		// 부드럽게
	public static readonly float MC_DAMPTRACE_INC = 0.3f;		// 부드럽게
	/// <summary>
	/// Multiplied by Time.deltaTime as the Lerp factor; at 60 fps that is about 1.67, which Lerp
	/// clamps to 1, so the camera reaches its goal each frame.
	/// </summary>
	public float dampTrace = MC_DAMPTRACE_MAX;					// 부드럽게
	
	// touch check --------------------
	
	public InteriorContents interiorContents;
	/// <summary>
	/// touchMovedVec holds the previous frame's position, touchMoveVec the current one, and
	/// touchMovingVec their difference.
	/// </summary>
	public bool isTouch;
	public bool isMoved;
	public float touchStart;
	public Vector3 touchStartVec;
	public Vector3 touchMoveVec;
	public Vector3 touchMovedVec;
	public Vector3 touchMovingVec;
	
	// touch check2 --------------------
	
	public bool isTouch2;
	public bool isMoved2;
	public float touchStart2;
	public Vector3 touchStartVec2;
	public Vector3 touchMoveVec2;
	public Vector3 touchMovedVec2;
	public Vector3 touchMovingVec2;
	
	void Start ()
	{
		this.trsf = GetComponent<Transform>();
	}
	
	void LateUpdate ()
	{
		// 카메라는 캐릭터를 따라 다닌다; 캐릭터 뒤쪽; 약간 높이
		// 카메라가 비추는 곳은 캐릭터를 기준으로 조금 앞쪽에 비친다
		trsf.position = Vector3.Lerp(trsf.position, trsfTarget.position - trsfTarget.forward * dist + Vector3.up * height, Time.deltaTime * dampTrace);
		// Aims a fixed distance along world +Z from the target, not along the target's own facing.
		trsf.LookAt(trsfTarget.position + Vector3.forward * forward);
	}
	
	void Update()
	{
		if(Common.FLATFORM_NUM == Common.FLATFORMKIND.FLATFORMKIND_PC)
		{
			UpdateTouchFlatformPC();
		}
		else if(Common.FLATFORM_NUM == Common.FLATFORMKIND.FLATFORMKIND_IOS)
		{
			UpdateTouchFlatformMobile();
		}
		else if(Common.FLATFORM_NUM == Common.FLATFORMKIND.FLATFORMKIND_ANDROID)
		{
			UpdateTouchFlatformMobile();
		}
	}
	
	void UpdateTouchFlatformPC()
	{
		// While the main panel camera is enabled, input is ignored, so a drag does not pan the
		// view.
		if(interiorContents.IsEnableMainPanelCamera() == true)
		{
			return;
		}
		
		if(Input.GetButtonDown("Fire1"))
		{
			isTouch = true;
			touchStart = Time.time;
			touchStartVec = Input.mousePosition;
			touchMoveVec = Input.mousePosition;
			touchMovedVec = Input.mousePosition;
		}
		
		if(Input.GetButton("Fire1"))
		{
			// Last frame's position is shifted into touchMovedVec before the new one is read, so
			// the delta is per frame; on the press frame it is zero.
			touchMovedVec = touchMoveVec;
			touchMoveVec = Input.mousePosition;
			touchMovingVec = touchMoveVec - touchMovedVec;
			
			if(isTouch == true)
			{
				// Dragging right moves the target toward world -X, and dragging up moves it toward
				// -Z.
				Vector3 trsfVec = Vector3.back * touchMovingVec.y +  Vector3.left * touchMovingVec.x;
				trsfTarget.Translate(trsfVec * Time.deltaTime, Space.World);
			}
		}
		
		if(Input.GetButtonUp("Fire1"))
		{
			isTouch = false;
			touchStartVec = Input.mousePosition;
			touchMoveVec = Input.mousePosition;
			touchMovedVec = Input.mousePosition;
		}
	}
	
	void UpdateTouchFlatformMobile () {
		
		if(interiorContents.IsEnableMainPanelCamera() == true)
		{
			return;
		}
		
		if(Input.touchCount > 0 )
		{
			Touch touch = Input.GetTouch(0);
			switch (touch.phase) {
				
			case TouchPhase.Began:
				isTouch = true;
				touchStart = Time.time;
				touchStartVec = touch.position;
				touchMoveVec = touch.position;
				touchMovedVec = touch.position;
				break;
				
			case TouchPhase.Moved:
				isMoved = true;
				touchMovedVec = touchMoveVec;
				touchMoveVec = touch.position;
				break;
				
			case TouchPhase.Stationary:
				// A stationary finger copies current into previous, so the pan delta drops to zero
				// without ending the gesture.
				touchMovedVec = touchMoveVec;
				break;
				
			// Ending the first finger also resets the second finger's state, so a pinch stops as
			// well.
			case TouchPhase.Ended:
				isTouch = false;
				isMoved = false;
				touchStartVec = touch.position;
				touchMoveVec = touch.position;
				touchMovedVec = touch.position;
				
				isTouch2 = false;
				isMoved2 = false;
				touchStartVec2 = touch.position;
				touchMoveVec2 = touch.position;
				touchMovedVec2 = touch.position;
				break;
				
			case TouchPhase.Canceled:
				isTouch = false;
				isMoved = false;
				touchStartVec = touch.position;
				touchMoveVec = touch.position;
				touchMovedVec = touch.position;
				
				isTouch2 = false;
				isMoved2 = false;
				touchStartVec2 = touch.position;
				touchMoveVec2 = touch.position;
				touchMovedVec2 = touch.position;
				break;
			}
		}
		
		// 터치가 두 곳 일 때
		
		if(Input.touchCount > 1 )
		{
			Touch touch = Input.GetTouch(1);
			switch (touch.phase) {
				
			case TouchPhase.Began:
				isTouch2 = true;
				touchStart2 = Time.time;
				touchStartVec2 = touch.position;
				touchMoveVec2 = touch.position;
				touchMovedVec2 = touch.position;
				break;
				
			case TouchPhase.Moved:
				isMoved2 = true;
				touchMovedVec2 = touchMoveVec2;
				touchMoveVec2 = touch.position;
				break;
				
			case TouchPhase.Stationary:
				touchMovedVec2 = touchMoveVec2;
				break;
				
			case TouchPhase.Ended:
				isTouch2 = false;
				isMoved2 = false;
				touchStartVec2 = touch.position;
				touchMoveVec2 = touch.position;
				touchMovedVec2 = touch.position;
				break;
				
			case TouchPhase.Canceled:
				isTouch2 = false;
				isMoved2 = false;
				touchStartVec2 = touch.position;
				touchMoveVec2 = touch.position;
				touchMovedVec2 = touch.position;
				break;
			}
		}
		
		if(isMoved == true && isMoved2 == true)
		{
			// gapShrink is how far the two fingers closed this frame; closing by 20 px clamps to
			// 10, and that is then scaled by MC_ZOOM_POWER and deltaTime.
			Vector2 prevGap = touchMovedVec2 - touchMovedVec;
			Vector2 curGap = touchMoveVec2 - touchMoveVec;
			float gapShrink = prevGap.magnitude - curGap.magnitude;
			
			float diffValue = Common.safeDataFloat(gapShrink, MC_ZOOM_POWER_MIN, MC_ZOOM_POWER_MAX) * MC_ZOOM_POWER * Time.deltaTime;
			dist = Common.safeDataFloatInc(dist, MC_DIST_MIN, MC_DIST_MAX, diffValue);
			height = Common.safeDataFloatInc(height, MC_HEIGHT_MIN, MC_HEIGHT_MAX, diffValue * MC_ANGLE);
		}
		else if(isMoved == true)
		{
			// Each axis is clamped to ±8 px, and the scale grows with distance: at dist 10 it is
			// MC_MOVE_POWER + 1.2 per second.
			touchMovingVec = touchMoveVec - touchMovedVec;
			touchMovingVec.x = Common.safeDataFloat(touchMovingVec.x, MC_MOVE_POWER_MIN, MC_MOVE_POWER_MAX);
			touchMovingVec.y = Common.safeDataFloat(touchMovingVec.y, MC_MOVE_POWER_MIN, MC_MOVE_POWER_MAX);
			
			if(isTouch == true)
			{
				Vector3 trsfVec = Vector3.back * touchMovingVec.y +  Vector3.left * touchMovingVec.x;
				trsfTarget.Translate(trsfVec * ((MC_MOVE_POWER + dist * 0.12f) * Time.deltaTime), Space.World);
			}
		}
	}
}
