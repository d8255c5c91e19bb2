/*
 * Each LateUpdate, a failed server timestamp check posts a message and loads the Start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainWWW : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	}
	
	void LateUpdate()
	{
		if(CommonData.timeInfo.IsServerTimestamp() == false)
		{
			CommonData.InputMsg("Failed connect server");
			SceneManager.LoadScene("Start");
		}
	}
}
