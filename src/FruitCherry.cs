using UnityEngine;

/// <summary>
/// Adds one cherry to the map count when spawned.
/// </summary>
public class FruitCherry : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.CHERRY, 1);
    }
	
	// Update is called once per frame
	void Update () {
	}
}
