using UnityEngine;

// 맵 텔레포트 위치
public class TeleportTrigger : MonoBehaviour
{
    public MainPanels mainPanels;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only a collision with an object tagged PLAYER opens the stage panel; it fires again on every
    /// new contact.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "PLAYER")
        {
            mainPanels.OnStage();
        }
    }
}
