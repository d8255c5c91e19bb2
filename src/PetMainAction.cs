/*
 * Moves one collection pet around the world map and handles mouse clicks used to pick pets for
 * merging. Each frame, Update may pick a new random wander target once a random delay has passed,
 * then walks toward the target, choosing the walk, idle-action or default animation and turning to
 * face the target. LateUpdate runs after Update, and while CommonData reports the pet in use it
 * overwrites the target with the player's position, widens the stop radius and triples the speed,
 * so the next frame follows the player. Touching a "Sea" collider resets the pet to the wander
 * centre. A mouse release stores the pet in CommonData as merge base or merge partner, depending
 * on petMergeOrder.
 */
using UnityEngine;

// 월드맵에서 펫 V
// 움직임, 드래그앤 드롭
public class PetMainAction : MonoBehaviour
{
    private Animator ani;
    public GameObject levelText;
    public Transform playerTransform;

    /// <summary>
    /// Collection slot index; Pets.RefreshPet assigns it right after instantiating the prefab.
    /// </summary>
    public int petNum = Common.COLLECT_PET_NULL;
    /// <summary>
    /// Starts at 0, so the first UpdateLevel writes the label unless the pet's level is also 0.
    /// </summary>
    int level;
    Vector3 destination;
    float destinationTime;
    float destinationTimeDelay;
    /// <summary>
    /// Stop radius: 1.0 while wandering, 2.5 while following the player.
    /// </summary>
    float destinationAllowMag = 1.0f;
    float actionTime;
    int actionNum = 1;
    float actionSpeed = 1.0f;
    Vector3 diffVec3;
    Vector3 diffNormal;
    Vector2 diffVec2;
    float diffMag;

    // Use this for initialization
    void Start()
    {
        ani = this.GetComponent<Animator>();
        levelText.SetActive(true);
        playerTransform = GameObject.Find("CharacterPlayer").transform;
        destination = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateDestination();
        UpdatePosition();
    }

    void LateUpdate()
    {
        if (CommonData.CheckPetUse(petNum))
        {
            destination = playerTransform.position;
            destinationAllowMag = 2.5f;
            actionSpeed = 3.0f;
        }
        else
        {
            destinationAllowMag = 1.0f;
            actionSpeed = 1.0f;
        }
        UpdateLevel();
    }

    /// <summary>
    /// 바다로 빠졌다면 원위치로 돌린다
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag.ToString() == "Sea")
        {
            // Velocity and spin are zeroed as well, so the body does not keep its falling momentum
            // after the reset.
            this.transform.position = Common.PET_WANDER_CENTER;
            this.GetComponent<Rigidbody>().velocity = Vector3.zero;
            this.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }

    /// <summary>
    /// 다음 목적지를 설정
    /// </summary>
    void UpdateDestination()
    {
        // 딜레이 발동하면 목적지 설정
        if (destinationTime + destinationTimeDelay < Time.time)
        {
            // 플레이어가 들고 있지 않을 때만
            if (!CommonData.CheckPetUse(petNum))
            {
                // Only x and z are randomised; destination.y keeps its previous value.
                destination.x = Random.Range(Common.PET_WANDER_MIN.x, Common.PET_WANDER_MAX.x);
                destination.z = Random.Range(Common.PET_WANDER_MIN.z, Common.PET_WANDER_MAX.z);
            }

            destinationTime = Time.time;
            destinationTimeDelay = Random.Range(Common.PET_WANDER_DELAY_MIN, Common.PET_WANDER_DELAY_MAX);
            // The idle-action time uses its own random delay. If the next destination comes first,
            // actionTime is rescheduled before it plays. Example: next destination in 3 s and
            // action in 5 s means the action is skipped.
            actionTime = Time.time + Random.Range(Common.PET_WANDER_DELAY_MIN, Common.PET_WANDER_DELAY_MAX);
            // Integer Random.Range excludes the maximum, so the idle action is 2 or 3, and 2 is
            // also the walking value.
            actionNum = Random.Range(2, 4);
        }
    }

    /// <summary>
    /// 목적지까지 계산해서 이동시킨다
    /// </summary>
    void UpdatePosition()
    {
        diffVec3 = destination - transform.position;
        // Adds 0.3 to y before normalising. At equal heights the distance cannot fall below 0.3,
        // and the movement tilts slightly upward.
        diffVec3.y += 0.3f;
        diffNormal = diffVec3.normalized;
        // diffVec2 points from the destination to the pet, the reverse of the travel direction,
        // which is why 180 degrees is added below.
        diffVec2.x = this.transform.position.x - destination.x;
        diffVec2.y = this.transform.position.z - destination.z;
        diffMag = diffVec3.magnitude;

        // 걷기 액션
        if (diffMag > destinationAllowMag)
        {
            ani.SetInteger("animation", 2);
        }
        // 대기 액션
        else if (actionTime < Time.time && Time.time < actionTime + 1.0f)
        {
            // The idle action plays only during the one second after actionTime; otherwise the
            // default animation 1 is used.
            ani.SetInteger("animation", actionNum);
        }
        // 기본 액션
        else
        {
            ani.SetInteger("animation", 1);
        }

        // 목적지와의 거리가 멀다면 가까워지게
        if (diffMag > destinationAllowMag)
        {
            // Moves actionSpeed units per second along diffNormal, including its small vertical
            // part.
            transform.position += diffNormal * Time.deltaTime * actionSpeed;
        }

        // 방향 바꾸기
        if (diffMag > destinationAllowMag)
        {
            Vector2 currentVec2 = diffVec2.normalized;
            // Atan2(x, y) measures the heading from +z toward +x, matching Unity's yaw. Example:
            // destination straight along +x gives diffVec2 = (-1, 0), Atan2 = -90°, plus 180 =
            // 90°, so the pet faces +x.
            float angle = Mathf.Atan2(currentVec2.x, currentVec2.y);
            float degree = angle * 180 / Mathf.PI;

            transform.eulerAngles = new Vector3(0, degree + 180.0f, 0);
        }
    }

    void UpdateLevel()
    {
        // The label text is rebuilt only when CommonData's level differs from the cached one.
        if (level != CommonData.GetPetLevel(petNum))
        {
            levelText.GetComponent<TextMesh>().text = "Lv" + CommonData.GetPetLevel(petNum).ToString();
            level = CommonData.GetPetLevel(petNum);
        }
    }

    /// <summary>
    /// 펫 클릭과 드롭 설정
    /// </summary>
    void OnMouseUp()
    {
        // Ignores releases within 0.3 s of the last stamp, which the interior menu handlers also
        // set.
        if (CommonData.mainPlayerLimitDate + 0.3f < Time.time)
        {
            CommonData.mainPlayerLimitDate = Time.time;

            // 클릭
            if (CommonData.petMergeOrder == Common.PET_MERGE_BASE)
            {
                CommonData.petNumSelect = petNum;
                CommonData.petNumSelectTrsf = transform;
            }
            // 드랍
            else if (CommonData.petMergeOrder == Common.PET_MERGE_ITEM)
            {
                // 고유 번호가 다를때, 종족이 같을때, 이 녀석이 착용중인 펫이 아닐때
                if (CommonData.CheckPetMergeNotEqual(CommonData.petNumSelect, petNum) &&
                    CommonData.CheckPetMergeEqualTribe(CommonData.petNumSelect, petNum) &&
                    !CommonData.CheckPetMergeUse(petNum))
                {
                    // The partner is recorded only if it is a different slot of the same tribe and
                    // is not the pet in use.
                    CommonData.petNumMerge = petNum;
                    CommonData.petNumMergeTrsf = transform;
                }
            }
        }
    }
}
