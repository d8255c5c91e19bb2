/*
 * Tracks a mouse drag and, while Fire1 is held, moves this object across the world XZ plane by the
 * per-frame mouse delta scaled by Common.MOVE_SPEED.
 */
using UnityEngine;

public class MainCenter : MonoBehaviour {
	
	public bool isTouch;
	public bool isUp;
	public bool isDown;
	public float touchStart;
	public Vector3 touchStartVec;
	public Vector3 touchMoveVec;
	public Vector3 touchMovedVec;
	public Vector3 touchMovingVec;
	public Vector3 applyMovingAngle;
		
	void Start()
	{
	
	}
	
	void Update () 
	{
	}
	
	void UpdateTouch()
	{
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
			touchMovedVec = touchMoveVec;
			touchMoveVec = Input.mousePosition;
			touchMovingVec = touchMoveVec - touchMovedVec;
			
			if(isTouch == true)
			{
				// Dragging right moves toward world -X, and dragging up moves toward -Z.
				Vector3 trsfVec = Vector3.back * touchMovingVec.y +  Vector3.left * touchMovingVec.x;
				transform.Translate(trsfVec * Time.deltaTime * Common.MOVE_SPEED, Space.World);
			}
		}
		
		if(Input.GetButtonUp("Fire1"))
		{
			// The release point becomes every stored position, so the next press starts with a
			// zero delta.
			isTouch = false;
			isUp = false;
			isDown = false;
			touchStartVec = Input.mousePosition;
			touchMoveVec = Input.mousePosition;
			touchMovedVec = Input.mousePosition;
		}
	}
}
