/*
 * A collider tagged PLAYER that enters this potion's trigger collects it. The potion then spawns
 * potionEffect, adds potionCount to the stored potions, plays a sound and destroys itself.
 */
using UnityEngine;

public class Potions : MonoBehaviour {

    public int potionCount;
    public GameObject potionEffect;
    public AudioClip gotPotionSound;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.ToString() == "PLAYER")
        {
            // パーティクル表示
            this.StaticSpawn(this.transform.position);

            CommonData.IncPotion(potionCount);
            // PlayClipAtPoint plays from its own temporary source, so the sound continues after
            // this object is destroyed on the next line.
            AudioSource.PlayClipAtPoint(gotPotionSound, transform.position);
            Destroy(gameObject);
        }
    }

    void StaticSpawn(Vector3 position)
    {
        Instantiate(potionEffect, position, potionEffect.transform.rotation);
    }
}
