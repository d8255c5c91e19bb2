using UnityEngine;

/// <summary>
/// Adds one kiwi to the map count when spawned.
/// </summary>
public class FruitKiwi : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.KIWI, 1);
    }

    // Update is called once per frame
    void Update () {
	}
}
