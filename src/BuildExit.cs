using UnityEngine;

public class BuildExit : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	//	トリガーの中に入ると呼ばれます。
	void OnTriggerEnter(Collider other) 
	{
		// Only "PLAYER" switches back to showing the building exterior.
		if (other.gameObject.tag.ToString () == "PLAYER") {
			CommonData.houseBuildShow=true;
		} 
	}
}
