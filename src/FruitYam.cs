using UnityEngine;

/// <summary>
/// Adds one yam to the map count when spawned.
/// </summary>
public class FruitYam : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.YAM, 1);
    }

    // Update is called once per frame
    void Update () {
	}
}
