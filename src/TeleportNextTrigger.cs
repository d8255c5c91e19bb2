using UnityEngine;

public class TeleportNextTrigger : MonoBehaviour {
	
	/*オブジェクト*/
	public StagePanels stagePanels;
	public Common.STAGES stage;
	
	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		



		}

	/// <summary>
	/// Only a collider tagged "PLAYER" advances the stage; stagePanels must be assigned in the
	/// inspector.
	/// </summary>
	void OnTriggerEnter(Collider coll) {
		if (coll.gameObject.tag == "PLAYER") {
			stagePanels.OnNextStage();
		}
	}	
		
}
