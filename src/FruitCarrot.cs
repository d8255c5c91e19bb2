using UnityEngine;

/// <summary>
/// Adds one carrot to the map count when spawned.
/// </summary>
public class FruitCarrot : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.CARROT, 1);
    }
	
	// Update is called once per frame
	void Update () {
	}
}
