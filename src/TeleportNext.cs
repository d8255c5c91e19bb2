using UnityEngine;

/// <summary>
/// Holds references to the stage panels and a focus object, but runs no per-frame logic.
/// </summary>
public class TeleportNext : MonoBehaviour {
	
	/*オブジェクト*/
	public StagePanels stagePanels;
	
	public GameObject focus;
	
	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		
		
		}
	
	void LateUpdate () {
        
    }
	
}
