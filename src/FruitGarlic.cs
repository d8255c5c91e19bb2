using UnityEngine;

/// <summary>
/// Adds one garlic to the map count when spawned.
/// </summary>
public class FruitGarlic : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.GARLIC, 1);
    }

    // Update is called once per frame
    void Update () {
	}
}
