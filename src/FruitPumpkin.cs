using UnityEngine;

/// <summary>
/// Adds one pumpkin to the map count when spawned.
/// </summary>
public class FruitPumpkin : MonoBehaviour {

    // Use this for initialization
    void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.PUMPKIN, 1);
    }

    // Update is called once per frame
    void Update () {
	}
}
