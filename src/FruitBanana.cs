using UnityEngine;

/// <summary>
/// Adds one banana to the map count when spawned.
/// </summary>
public class FruitBanana : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.BANANA, 1);
    }

    // Update is called once per frame
    void Update () {
	}
}
