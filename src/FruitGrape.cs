using UnityEngine;

/// <summary>
/// Adds one grape to the map count when spawned.
/// </summary>
public class FruitGrape : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.GRAPE, 1);
    }

    // Update is called once per frame
    void Update () {
	}
}
