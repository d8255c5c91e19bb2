/*
 * Moves this object across its local x–z plane while the Fire1 button is dragged, using the PC
 * routine on all three platform kinds. Each held frame translates it by the pointer's movement
 * since the previous frame, scaled by deltaTime, and RefreshFocus snaps it back onto petBase. A
 * separate touch routine tracks the first finger, clamps each axis of its delta and scales the
 * delta by PET_ROTATION_POWER.
 */
using UnityEngine;

public class PetFocus : MonoBehaviour
{

	/// <summary>
	/// Derived as 0.05 divided by Common.BACK_SCREEN_RATIO_FLOAT.
	/// </summary>
	public static readonly float PET_MOVE_POWER = (0.05f) / (Common.BACK_SCREEN_RATIO_FLOAT);
	/// <summary>
	/// Per-axis clamp for one frame's pixel delta in the touch routine.
	/// </summary>
	public static readonly float PET_MOVE_POWER_MIN = -8.0f;
	public static readonly float PET_MOVE_POWER_MAX = 8.0f;
	public static readonly float PET_ROTATION_POWER =  0.6f;

	public GameObject petBase;

	public bool isTouch = false; // タッチ中
	public bool isMoved = false; //　移動中
	public float touchStart = 0.0f; // タッチ開始時間

	public Vector3 touchStartVec; //　初期位置
	public Vector3 touchMoveVec;  //　移動位置
	public Vector3 touchMovedVec; //　移動後付置
	public Vector3 touchMovingVec; //　移動量

	public bool isTouch2 = false; // タッチ中
	public bool isMoved2 = false; //　移動中
	public float touchStart2 = 0.0f; // タッチ開始時間

	public Vector3 touchStartVec2; //　初期位置
	public Vector3 touchMoveVec2;  //　移動位置
	public Vector3 touchMovedVec2; //　移動後付置
	public Vector3 touchMovingVec2; //　移動量



	void Start()
	{

	}

	void Update()
	{
		if (Common.FLATFORM_NUM == Common.FLATFORMKIND.FLATFORMKIND_PC)
		{
			UpdateTouchFlatformPC();
		}
		else if (Common.FLATFORM_NUM == Common.FLATFORMKIND.FLATFORMKIND_IOS)
		{
			UpdateTouchFlatformPC();
		}
		else if (Common.FLATFORM_NUM == Common.FLATFORMKIND.FLATFORMKIND_ANDROID)
		{
			UpdateTouchFlatformPC();
		}
	}

	public void RefreshFocus()
	{
		this.transform.position = petBase.transform.position;
	}

	private void UpdateTouchFlatformPC()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			isTouch = true;
			touchStart = Time.time;
			touchStartVec = Input.mousePosition;
			touchMoveVec = Input.mousePosition;
			touchMovedVec = Input.mousePosition;
		}

		if (Input.GetButton("Fire1"))
		{
			// The previous reading moves into touchMovedVec before the new one is taken, so the
			// delta covers one frame; on the press frame all three vectors match and the delta is
			// zero. For example, (100,200) then (110,190) gives (10,-10), which becomes local
			// (10,0,-10) times deltaTime, because screen y drives local z.
			touchMovedVec = touchMoveVec;
			touchMoveVec = Input.mousePosition;
			touchMovingVec = touchMoveVec - touchMovedVec;

			if (isTouch == true)
			{
				Vector3 forward = Vector3.forward * touchMovingVec.y + Vector3.right * touchMovingVec.x;
				this.transform.Translate(forward * Time.deltaTime, Space.Self);
			}
		}

		if (Input.GetButtonUp("Fire1"))
		{
			// Release re-seats all three vectors on the pointer, so the next press starts from a
			// zero delta.
			isTouch = false;
			touchStartVec = Input.mousePosition;
			touchMoveVec = Input.mousePosition;
			touchMovedVec = Input.mousePosition;
		}
	}

	private void UpdateTouchFlatformMobile()
	{
		if (Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);
			switch (t.phase)
			{
				case TouchPhase.Began:
					//------タップステータス更新------
					isTouch = true;
					touchStart = Time.time;
					touchStartVec = t.position;
					touchMoveVec = t.position;
					touchMovedVec = t.position;
					break;

				case TouchPhase.Moved:
					//------ムーブステータス更新------
					isMoved = true;
					touchMovedVec = touchMoveVec;
					touchMoveVec = t.position;
					break;

				case TouchPhase.Stationary:
					//------ムーブ無し------
					break;

				case TouchPhase.Ended:
					//------タップ終了------
					isTouch = false;
					isMoved = false;
					touchStartVec = t.position;
					touchMoveVec = t.position;
					touchMovedVec = t.position;
					isTouch2 = false;
					isMoved2 = false;
					touchStartVec2 = t.position;
					touchMoveVec2 = t.position;
					touchMovedVec2 = t.position;
					break;

				case TouchPhase.Canceled:
					//------キャンセル------
					isTouch = false;
					isMoved = false;
					touchStartVec = t.position;
					touchMoveVec = t.position;
					touchMovedVec = t.position;
					isTouch2 = false;
					isMoved2 = false;
					touchStartVec2 = t.position;
					touchMoveVec2 = t.position;
					touchMovedVec2 = t.position;
					break;
			}
		}

		//------タッチ情報の取得処理------
		//------方向の取得------
		if (isMoved == true)
		{
			touchMovingVec = touchMoveVec - touchMovedVec;
			// For example, a delta of (15,-3) is clamped to (8,-3) and then scaled by 0.6 and
			// deltaTime.
			touchMovingVec.x = Common.safeDataFloat(touchMovingVec.x, PET_MOVE_POWER_MIN, PET_MOVE_POWER_MAX);
			touchMovingVec.y = Common.safeDataFloat(touchMovingVec.y, PET_MOVE_POWER_MIN, PET_MOVE_POWER_MAX);

			//-------移動方向へ進む--------
			if (isTouch == true)
			{
				Vector3 forward = Vector3.forward * touchMovingVec.y + Vector3.right * touchMovingVec.x;
				this.transform.Translate(forward * PET_ROTATION_POWER * Time.deltaTime, Space.Self);
			}
		}
	}

}
