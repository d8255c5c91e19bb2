/*
 * Switches every flame object on or off together and records which state was applied.
 */
using UnityEngine;

public class CandleCtrl : MonoBehaviour
{	
	public GameObject[] flameObject;
	public bool isFlameOn = true;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	public void SetFlame(bool flameOn)
	{
		for(int i=0; i<flameObject.Length; i++)
		{
			flameObject[i].SetActive(flameOn);
		}
		
		isFlameOn = flameOn;
	}
}
