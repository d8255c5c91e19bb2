/*
 * Moves the camera each frame toward a point dist behind and height above the target, then turns
 * it to look at the target.
 */
using UnityEngine;

public class FollowCam : MonoBehaviour
{
		public Transform targetTr;
		private Transform tr;
		
		public float dist = 10.0f;
		public float height = 3.0f;
	
		public float dampTrace = 20.0f;
	
		// Use this for initialization
		void Start ()
		{
				tr = GetComponent<Transform> ();
		}
	
		// Update is called once per frame
		void LateUpdate ()
		{
				// Lerp moves part of the way each frame. At 60 fps with dampTrace 20, the factor
				// is about 0.33. A factor of 1 or more snaps straight to the point.
				tr.position = Vector3.Lerp (tr.position, (targetTr.position - (targetTr.forward * dist)) + (Vector3.up * height), Time.deltaTime * dampTrace);
				tr.LookAt (targetTr.position);
		}
}
