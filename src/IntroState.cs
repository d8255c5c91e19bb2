/*
 * On collision with a PLAYER-tagged object, sets the shared tutorial step to the value chosen in
 * the state field.
 */
using UnityEngine;

public class IntroState : MonoBehaviour
{
    public Common.INTROSTATE state;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag.ToString() == "PLAYER")
        {
            CommonData.SetIntroState(state);
        }
    }
}
