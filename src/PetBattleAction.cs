using UnityEngine;

/// <summary>
/// Sets the pet's Animator "animation" integer; it starts at 1.
/// </summary>
public class PetBattleAction : MonoBehaviour
{
	/// <summary>
	/// The values BattleManager passes to SetAnimation; STATUS_NORMAL is the start value.
	/// </summary>
	public static class PET_ANIMATION_STATUS
	{
		public const int STATUS_NORMAL = 1;
		public const int STATUS_ACT = 2;
		public const int STATUS_DAMAGE = 3;
		public const int STATUS_DIE = 4;
	}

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
