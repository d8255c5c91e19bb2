using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCtrl : MonoBehaviour
{
	public float moveSpeed = 5.0f;				// 이동할 속력 변수
	public float rotSpeed = 100.0f;				// 회전할 속력 변수
	
	private float h = 0.0f;
	private float v = 0.0f;
	
	private Transform tr;						// 캐릭터의 자신을 참조할 변수
	private Animator animator;					// 캐릭터의 Animator Component를 참조할 변수
	private bool isDie = false;					// 사망했는지를 판단할 변수
	
	public enum PlayerState {idle, walking, hold, die};
	public PlayerState playerState = PlayerState.idle;
	
	void Start ()
	{
		tr = GetComponent<Transform>();							// transform 컴포넌트의 정보를 추출함
		animator = GetComponentInChildren<Animator>();			// Animator Component의 참조를 추출
		
		StartCoroutine(PlayerAction());							// 플레이어의 상태를 체크하는 코루틴 함수를 호출
	}
	
	void Update ()
	{
		// IF(플레이어의 상태가 번 보팅 상태일 때)
		if(playerState < PlayerState.hold)
		{
			// Relies on enum order. Idle and walking sort below hold, so hold and die block
			// movement and turning.
			h = Input.GetAxis("Horizontal");
			v = Input.GetAxis("Vertical");
			
			// 키 입력값이 0이 아니면
			if(h != 0.0f || v != 0.0f)
			{
				// 현재 상태를 walking로 변환함
				playerState = PlayerState.walking;
			}
			else
			{
				playerState = PlayerState.idle;
			}
	
			// 상,하,좌,우 입력값에 이동 속력과 프레임 레이트를 반영해서 실제 이동 방향 및 거리(속도) 계산
			Vector3 moveDist = (Vector3.forward * v) + (Vector3.right * h);
			tr.Translate(moveDist * Time.deltaTime * moveSpeed, Space.World);
			
			// The mouse X axis turns the player at rotSpeed degrees per second.
			tr.Rotate(Vector3.up * Time.deltaTime * rotSpeed * Input.GetAxis("Mouse X"));
		}
	}
	
	/// <summary>
	/// Pushes the state to the animator every frame while isDie is false. Hold leaves IsWalking at
	/// its last value.
	/// </summary>
	IEnumerator PlayerAction()
	{
		while(!isDie)
		{
			switch(playerState)
			{
			case PlayerState.idle:
				animator.SetBool("IsWalking", false);
				break;
				
			case PlayerState.walking:
				animator.SetBool("IsWalking", true);
				break;
				
			case PlayerState.die:
				animator.SetBool("IsWalking", false);
				break;
			}
			yield return null;
		}
	}
	
	public void OnPlayerFalldown()
	{
		Debug.Log("### OnPlayerFalldown ###");
		playerState = PlayerState.die;
		animator.SetTrigger("IsPlayerDie");
		// After 2 s OnPlayerGotUp sets the state back to idle.
		Invoke("OnPlayerGotUp", 2.0f);
	}
	
	public void OnPlayerGotUp()
	{
		Debug.Log("### OnPlayerGotUp ###");
		animator.SetTrigger("WakeUp");
		playerState = PlayerState.idle;
	}
	
	public void OnPlayerHold()
	{
		Debug.Log("### OnPlayerHold ###");
		// Hold lasts until OnPlayerGotUp runs, which only a falldown schedules here.
		playerState = PlayerState.hold;
	}
}
