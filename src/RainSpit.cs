/*
 * Recolours all five colour keys of this particle animator with CommonData.RainColor whenever
 * CommonData.rainType differs from the last type seen.
 */
using UnityEngine;


public class RainSpit : MonoBehaviour {
	
	public ParticleAnimator particleAnimator; 
	private Color[] particleColor;
	
	private int rainType = Common.RAIN_TYPE_NORMAL;
	
	void Start () {
		particleAnimator = GetComponent<ParticleAnimator>();
		particleColor = particleAnimator.colorAnimation;
	}
	
	void Update () {
		ChangeRainColor();
	}
	
	void ChangeRainColor()
	{
		if(rainType != CommonData.rainType)
		{
			rainType = CommonData.rainType;
			particleColor[0] = CommonData.RainColor();
			particleColor[1] = CommonData.RainColor();
			particleColor[2] = CommonData.RainColor();
			particleColor[3] = CommonData.RainColor();
			particleColor[4] = CommonData.RainColor();
			// Assigning the array back makes the animator use the changed colours.
			particleAnimator.colorAnimation = particleColor;
		}
	}
}
