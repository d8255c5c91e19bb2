using UnityEngine;

// 맵 목적지
public class TeleportStage : MonoBehaviour
{
    public GameObject focus;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        // Runs once per stage guide flag; the first frame after the flag clears publishes this
        // stage's focus as the unit target.
        if (!CommonData.stageIsGuide)
        {
            CommonData.unitPositionIs = true;
            CommonData.unitPositionTrsf = focus.transform;
            CommonData.stageIsGuide = true;
        }
    }
}
