using UnityEngine;

/// <summary>
/// Sets the pet's Animator "animation" integer; it starts at 1.
/// </summary>
public class PetBattleAction : MonoBehaviour
{

	void Start()
	{
		this.GetComponent<Animator>().SetInteger("animation",1);//--取敢えずパンチ
	}

	void Update()
	{

	}

	public void SetAnimation(int action)
	{
		this.GetComponent<Animator>().SetInteger("animation",action);
	}

}
