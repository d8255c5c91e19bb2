/*
 * Moves a character across the XZ plane toward a destination chosen by tapping. Each Update steps
 * toward that destination and sets the facing before it reads input. Taps are ignored while a main
 * panel element is open or within 0.3 s of CommonData.mainPlayerLimitDate. Touching entrance and
 * exit tags toggles CommonData.houseBuildShow.
 */
using UnityEngine;

public class MainCharacter : MonoBehaviour
{
	public InteriorContents interiorContents;
	
	private Vector3 destination;
	
	private bool isTouch;				// TouchChecking
	private Vector2 touchStart;			// TouchChecking
	private Vector2 touchEnd;			// TouchChecking
	private Vector2 touchDiff;			// TouchChecking
	
	private Vector3 diffVec3;
	private Vector3 diffNormal;
	private Vector2 diffVec2;
	private float diffMag;
	
	void Start ()
	{
		// The offset's XZ length is about 0.14, under the 0.2 threshold, so the character starts
		// still and facing yaw 45.
		destination = transform.position + new Vector3(-0.1f, 0, -0.1f);
	}
	
	void Update()
	{
		UpdatePosition();
		UpdateTouch();
	}
	
	void UpdatePosition()
	{
		diffVec3 = destination - transform.position;
		diffVec3.y = 0f;
		diffNormal = diffVec3.normalized;
		diffNormal.y = 0f;
		
		diffVec2.x = transform.position.x - destination.x;
		diffVec2.y = transform.position.z - destination.z;
		diffMag = diffVec2.magnitude;

		// Within 0.2 units the character stops moving and snaps to yaw 45.
		if(diffMag > 0.2f)
		{
			transform.position += diffNormal * Time.deltaTime * 3f;
		}
	
		if(diffMag > 0.2f)
		{
			Vector2 diffDir = diffVec2.normalized;
			// Atan2(x, z) gives the yaw of diffVec2 about Y, measured from +Z toward +X.
			float yawRad = Mathf.Atan2(diffDir.x, diffDir.y);
			float yawDeg = yawRad * 180/Mathf.PI;
			transform.eulerAngles = new Vector3(0, yawDeg, 0);
		}
		else
		{
			transform.eulerAngles = new Vector3(0, 45, 0);
		}
	}
	
	void UpdateTouch()
	{
		if(interiorContents.IsEnableMainPanelElement() == true || CommonData.mainPlayerLimitDate + 0.3f > Time.time)
		{
			return;
		}
		
		if(Input.GetButtonDown("Fire1"))
		{
			isTouch = true;
			touchStart = Input.mousePosition;
		}
		
		if(Input.GetButtonUp("Fire1"))
		{
			touchEnd = Input.mousePosition;
			touchDiff = touchEnd - touchStart;
			
			// Only a release within 5 px of the press counts as a tap; the destination becomes the
			// position of the object hit within 100 units.
			if(isTouch == true && touchDiff.magnitude < 5f)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				
				if (Physics.Raycast(ray, out hit, 100))
				{
				    destination = hit.transform.position;
				}
			}
			
			isTouch = false;
		}
	}
	
	void OnCollisionEnter(Collision coll) {
		if (coll.gameObject.tag == "BUILDENTRANCE")
		{
			CommonData.houseBuildShow = false;
		}
		else if (coll.gameObject.tag == "BUILDEXIT")
		{
			CommonData.houseBuildShow = true;
		}
	}
}
