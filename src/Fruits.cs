/*
 * Fruit pickup: Start passes its fruit to CommonData.IncMapFruitCount, and a collider tagged
 * PLAYER entering its trigger spawns the particle prefab, calls IncFruitCount and
 * DecMapFruitCount, plays the clip at its position and destroys the object.
 */
using UnityEngine;

public class Fruits : MonoBehaviour
{
    public AudioClip gotFruitSound;
    public Common.FRUITS fruit;
    public GameObject particleGetFruit;

    void Start()
    {
        CommonData.IncMapFruitCount(fruit, 1);
    }

    void Update()
    {        
    }

    void OnTriggerEnter(Collider other)
    {     
        if (other.gameObject.tag.ToString() == "PLAYER")
        {
            StaticSpawn(transform.position);
            CommonData.IncFruitCount(fruit, Common.COLLECT_FRUIT_INC);
            CommonData.DecMapFruitCount(fruit, 1);
            AudioSource.PlayClipAtPoint(gotFruitSound, transform.position);
            Destroy(gameObject);
        }
    }

    void StaticSpawn(Vector3 position) {
        Instantiate(particleGetFruit, position, particleGetFruit.transform.rotation);
    }
}
