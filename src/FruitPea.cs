using UnityEngine;

/// <summary>
/// Adds one pea to the map count when spawned.
/// </summary>
public class FruitPea : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.PEA, 1);
    }

    // Update is called once per frame
    void Update () {
	}
}
