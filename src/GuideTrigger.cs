/*
 * On collision with a PLAYER-tagged object, points the shared CommonData unit position at this
 * object and opens the guide through mainPanels.
 */
using UnityEngine;

public class GuideTrigger : MonoBehaviour
{
	public MainPanels mainPanels;


	void Start()
	{

	}

	void Update()
	{

	}

    void OnCollisionEnter( Collision collision )
    {
        if (collision. gameObject.tag == "PLAYER")
        {
            CommonData. unitPositionIs = true;
            CommonData.unitPositionTrsf = this.transform;
            mainPanels.OnGuide();
        }
    }
}
