/*
 * When an object tagged PLAYER enters this trigger, records the main stage as current and loads
 * the scene named for that stage.
 */
using UnityEngine;

public class BuildQuit : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "PLAYER")
        {
            CommonData.SetStageCurrent(Common.STAGES.STAGES_MAIN);
            UnityEngine.SceneManagement.SceneManager.LoadScene(Common.GetStageKindName(Common.STAGES.STAGES_MAIN));
        }
    }
}
