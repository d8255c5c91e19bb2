/*
 * Recolours rain particles when CommonData.rainType changes. It also has a routine that eases the
 * particle world rotation axis z toward random targets in ±1.5. When one target's duration ends,
 * it picks a new target and a new duration of 2 to 10 s.
 */
using UnityEngine;

public class RainBend : MonoBehaviour {
	
	public ParticleAnimator particleAnimator; 
	private Color[] particleColor;
	
	public float startBendPower;
	public float wantBendPower;
	public float willBendTime;
	public float procBendTime;
	
	private float trsPer;
	private float trsStart;
	private float trsEnd;
	private float trsDiff;
	private float trsValue;
	private float trsApply;
	
	public static readonly float BEND_ANGLE_MIN = 80;
	public static readonly float BEND_ANGLE_MID = 180;
	public static readonly float BEND_ANGLE_MAX = 260;
	
	public Vector3 applyBendVec = new Vector3(0, 0, 0);
	public float trsAngle = 180;
	
	public static readonly float BEND_POWER_MAX = 1.5f;
	public static readonly float BEND_DELAY_TIME_MIN = 2f;
	public static readonly float BEND_DELAY_TIME_MAX = 10f;
	
	private int rainType = Common.RAIN_TYPE_NORMAL;
	
	void Start () {
		particleAnimator = GetComponent<ParticleAnimator>();
		particleColor = particleAnimator.colorAnimation;
	}
	
	void Update () {
	
		UpdateRainColor();
	}
	
	void UpdateRotateAuto()
	{
		if(procBendTime > willBendTime)
		{
			startBendPower = particleAnimator.worldRotationAxis.z;
			wantBendPower = Random.Range(-BEND_POWER_MAX, BEND_POWER_MAX);
			willBendTime = Random.Range(BEND_DELAY_TIME_MIN, BEND_DELAY_TIME_MAX);
			procBendTime = 0;
		}
		
		// Linear blend by elapsed fraction; the +1.5 offsets cancel in trsApply, so with a start
		// of 0 and a target of 1, halfway gives 0.5. trsAngle maps the shifted value 0..3 onto
		// 105..255.
		trsPer = procBendTime / willBendTime;
		trsStart = startBendPower + BEND_POWER_MAX;
		trsEnd = wantBendPower + BEND_POWER_MAX;
		trsDiff = trsEnd - trsStart;
		trsValue = trsDiff * trsPer;
		trsApply = (trsStart + trsValue) - BEND_POWER_MAX;
		trsAngle = (( ( trsStart + trsValue ) * 50f ) + 105f);
		applyBendVec.z = trsApply;
		procBendTime += Time.deltaTime;
		
		particleAnimator.worldRotationAxis = applyBendVec;
	}
	
	void UpdateRainColor()
	{
		// rainType is cached, so colours change only when the type differs; all five keys get the
		// same colour, and the array is assigned back for the animator to use.
		if(rainType != CommonData.rainType)
		{
			rainType = CommonData.rainType;
			particleColor[0] = CommonData.RainColor();
			particleColor[1] = CommonData.RainColor();
			particleColor[2] = CommonData.RainColor();
			particleColor[3] = CommonData.RainColor();
			particleColor[4] = CommonData.RainColor();
			particleAnimator.colorAnimation = particleColor;
		}
	}
}
