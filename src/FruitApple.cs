using UnityEngine;

/// <summary>
/// Adds one apple to the map count when spawned.
/// </summary>
public class FruitApple : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        CommonData.IncMapFruitCount(Common.FRUITS.APPLE, 1);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
