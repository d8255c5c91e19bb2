/*
 * Switches between showing the house's outside model and its inside model every frame. It reads
 * the shared houseBuildShow flag, which entrance and exit triggers change, and the main panel's
 * interior state.
 */
using UnityEngine;

public class House : MonoBehaviour {

		public GameObject _build;
		public GameObject _interior;

	public MainContents mainContents;

		void Start () {
		// Starts each scene showing the outside of the house.
		CommonData.houseBuildShow = true;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate()
	{
		// Either the player being inside or the interior panel being open shows the inside model.
		if (CommonData.houseBuildShow == false || mainContents.IsEnableMainPanelInterior()) {
			_build.SetActive (false);
			_interior.SetActive (true);
		} else {
			_build.SetActive (true);
			_interior.SetActive (false);
		}
	}
}
