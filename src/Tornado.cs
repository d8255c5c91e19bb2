/*
 * Moves a tornado back and forth between the positions of moveFrom and moveTo at movingSpeed units
 * per second. A player with a Rigidbody that enters its trigger is blasted away.
 */
using UnityEngine;

public class Tornado : MonoBehaviour {

    public GameObject moveFrom;
    public GameObject moveTo;
    private bool moveBack;
    private AudioSource TornadoSound;

    public float movingSpeed = 3;

    // Use this for initialization
    void Start () {

        this.TornadoSound = this.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {

        // 推進中
        if (!this.moveBack)
        {
            // ターゲットへのベクトルを求める
            Vector3 targetVector = moveTo.transform.position - this.transform.position;

            //目的地へのベクトルを正規化する(単位ベクトルにする)
            Vector3 direction = targetVector.normalized;

            //目的地への距離を求める
            float distance = targetVector.magnitude;

            //目的地への方向に直進する
            this.transform.Translate(direction * Time.deltaTime * movingSpeed, Space.World);

            //目的地の近くで到着した事にする
            if (distance < 0.5f)
            {
                // Distance is measured before this frame's move, so the turn happens one step
                // late. Each step must stay at or under 1 unit, twice the 0.5 radius, or the
                // tornado can skip past the target; at speed 3 that means a frame time of at most
                // a third of a second.
                moveBack = true;
            }
        }
        // 逆推進中
        else
        {
            // ターゲットへのベクトルを求める
            Vector3 targetVector = moveFrom.transform.position - this.transform.position;

            //目的地へのベクトルを正規化する(単位ベクトルにする)
            Vector3 direction = targetVector.normalized;

            //目的地への距離を求める
            float distance = targetVector.magnitude;

            //目的地への方向に直進する
            this.transform.Translate(direction * Time.deltaTime * movingSpeed, Space.World);

            //目的地の近くで到着した事にする
            if (distance < 0.5f)
            {
                // Reaching moveFrom sends it toward moveTo again. Both ends are read every frame,
                // so moving them changes the path.
                moveBack = false;
            }
        }
	}

    void OnTriggerEnter(Collider coll)
    {
        // 吹き飛ばし
        if (coll.gameObject.tag == "PLAYER")
        {
            Rigidbody rb = coll.gameObject.GetComponent<Rigidbody>();

            if (rb != null)
            {
                // Sets the player's mass to 1 before the push, so the same force gives the same
                // result whatever the mass was before. The change stays on the Rigidbody
                // afterward.
                rb.mass = 1;
                // Applies a force of 1000 from the tornado's center, with radius 10 and an upward
                // modifier of 300. The sound plays only when a Rigidbody was found.
                rb.AddExplosionForce(1000, transform.position, 10, 300);

                //音声
                this.TornadoSound.Play();
            }
        }
    }

}
