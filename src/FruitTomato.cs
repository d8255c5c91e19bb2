using UnityEngine;

/// <summary>
/// Adds one tomato to the map count when spawned.
/// </summary>
public class FruitTomato : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CommonData.IncMapFruitCount(Common.FRUITS.TOMATO, 1);
    }

    // Update is called once per frame
    void Update () {
	}
}
