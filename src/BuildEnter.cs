/*
 * Loads the House scene when an object tagged PLAYER enters this object's trigger collider.
 */
using UnityEngine;

public class BuildEnter : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

	void OnTriggerEnter(Collider coll)
	{
        if (coll.gameObject.tag == "PLAYER")
        {
			UnityEngine.SceneManagement.SceneManager.LoadScene("House");
		}
	}
}
