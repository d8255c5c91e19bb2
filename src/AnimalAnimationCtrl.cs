/*
 * Drives an Animator's integer parameter "animation". Start applies startAnimationNo, and
 * GoIdleState sets the parameter to 1, fires the GoIdle trigger and spawns completeParticle at the
 * object's position.
 */
using UnityEngine;

public class AnimalAnimationCtrl : MonoBehaviour {

	public int		startAnimationNo;

	private Animator	animator;

	public GameObject	completeParticle;

	// Use this for initialization
	void Start () {
		animator = this.GetComponent<Animator>();

		this.SetAnimationNo(startAnimationNo);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetAnimationNo(int animationNo) {
		animator.SetInteger("animation", animationNo);
	}

	public void GoIdleState() {
		animator.SetInteger("animation", 1);
		animator.SetTrigger("GoIdle");

		Instantiate(completeParticle, this.transform.position, Quaternion.identity);
	}
}
