using UnityEngine;
using UnityEngine.UI; // We need this import to modify UnityUI components

public class BattleMessage : MonoBehaviour {
	Text battleMessageText;
	/// <summary>
	/// White with zero alpha; only the alpha is changed, so the text colour is always reset to
	/// white.
	/// </summary>
	Color battleMessageColor = new Color(1, 1, 1, 0);
	// Use this for initialization
	void Start () {
		battleMessageText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(battleMessageText.color.a > 0){
			// The alpha goes down by 1 per second, so a fully opaque message fades in about one
			// second.
			battleMessageColor.a = Common.safeDataFloatDec(battleMessageText.color.a, 0, 1, 1f * Time.deltaTime);
			battleMessageText.color = battleMessageColor;
			
		}
		
	}
}
