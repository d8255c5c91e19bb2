/*
 * Platform that waits briefly after the player lands, then slides toward a fixed world point at
 * constant speed and carries that player along by the same displacement each frame until it
 * arrives.
 */
using UnityEngine;
using System.Collections;

public class MovingTile : MonoBehaviour
{
    Transform tr;
    public Vector3 moveTo = new Vector3(0.0f, 0.0f, 0.0f);
    bool IsMoving;
    public float movingSpeed = 5.0f;
    float step;
    GameObject targetObject;
    
    void Start()
    {
        tr = GetComponent<Transform>();
    }
    void Update()
    {
        if(IsMoving)
        {
            step = movingSpeed * Time.deltaTime;
            Vector3 from = tr.position;
            tr.position = Vector3.MoveTowards(tr.position, moveTo, step);
            // The player rides on top: it moves by the tile's own step.
            targetObject.transform.position += tr.position - from;
            // MoveTowards returns the target exactly once within reach, so this check does end the
            // move.
            if (tr.position == moveTo)
            {
                IsMoving = false;
            }
        }
    }

    IEnumerator OnCollisionEnter(Collision coll)
    {
        if (coll.collider.tag == "PLAYER")
        {
            targetObject = coll.collider.gameObject;
            yield return new WaitForSeconds(0.8f);
            IsMoving = true;
        }
    }
}
