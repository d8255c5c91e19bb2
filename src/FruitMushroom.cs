using UnityEngine;

/// <summary>
/// Adds one mushroom to the map count when spawned.
/// </summary>
public class FruitMushroom : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.MUSHROOM, 1);
    }

    // Update is called once per frame
    void Update () {
	}
}
