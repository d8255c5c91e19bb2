/*
 * Tile that drops under gravity once the player touches it, and destroys itself after falling far
 * below.
 */
using UnityEngine;

public class DropingTile : MonoBehaviour
{
    Transform tr;
    Rigidbody rbody;
    
    void Start()
    {
        tr = GetComponent<Transform>();
        rbody = GetComponent<Rigidbody>();
    }

    void LateUpdate()
    {
        if (tr.position.y <= -50.0f)
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        // The tag comparison is exact and case-sensitive.
        if (coll.collider.tag == "PLAYER")
        {
            rbody.useGravity = true;
        }
    }
}
