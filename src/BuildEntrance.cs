using UnityEngine;

public class BuildEntrance : MonoBehaviour {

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
		// Only the object tagged "PLAYER" switches to the interior view.
		if (other.gameObject.tag.ToString () == "PLAYER") {
			CommonData.houseBuildShow=false;
		} 
	}
}
