/*
 * Click handler that loads a map scene chosen by this object's tag, from MapList001 to MapList006;
 * any other tag is only logged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapList : MonoBehaviour 
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	public void OnClick()
	{
		Debug.Log(gameObject.tag.ToString());
		
		if(gameObject.tag.ToString() == "MapList001")
		{
			SceneManager.LoadScene("Bambaba");
		}
		else if(gameObject.tag.ToString() == "MapList002")
		{
			SceneManager.LoadScene("DesertValley");
		}
		else if(gameObject.tag.ToString() == "MapList003")
		{
			SceneManager.LoadScene("Graveyard");
		}
		else if(gameObject.tag.ToString() == "MapList004")
		{
			SceneManager.LoadScene("Melloween");
		}
		else if(gameObject.tag.ToString() == "MapList005")
		{
			SceneManager.LoadScene("Wizrock");
		}
		else if(gameObject.tag.ToString() == "MapList006")
		{
			SceneManager.LoadScene("Woodia");
		}
	}
}
