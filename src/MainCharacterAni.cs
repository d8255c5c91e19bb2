/*
 * Plays the wait animation and sets the unit state to idle once.
 */
using UnityEngine;

public class MainCharacterAni : MonoBehaviour {

	Animation ani;							// 애니메이션

	void Start ()
	{
		ani = gameObject.GetComponent<Animation>();
		ani.Play("wait");
		CommonData.unitState = Common.STATE_IDLE;
	}
	
	
	void Update () {
	}
}
