using UnityEngine;

// 펫 V
// 펫 리스트를 뿌려준다
// 펫 속성 바뀌면 적용
public class Pets : MonoBehaviour
{
    /// <summary>
    /// Indexed by pet collection number; null means no object exists for that slot.
    /// </summary>
    public GameObject[] petPrefaps = new GameObject[Common.COLLECT_PET_MAX];
    public GameObject levelupParticle;

    // Use this for initialization
    void Start()
    {
        RefreshPets();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Objects whose slot is no longer enabled in the collection are removed each frame.
    /// </summary>
    void LateUpdate()
    {
        // 펫 컬렉션에 등록되어 있지 않다면 삭제
        for(int i = 0; i < Common.COLLECT_PET_MAX; i++)
        {
            if(petPrefaps[i] != null)
            {
                if(!CommonData.CheckPetEnable(i))
                {
                    // Deactivating first hides the pet at once, since Destroy completes only at
                    // the end of the frame.
                    petPrefaps[i].SetActive(false);
                    Destroy(petPrefaps[i].gameObject);
                    petPrefaps[i] = null;
                }
            }
        }
    }

    /// <summary>
    /// 펫 정보를 리프레시해준다.
    /// 펫이 있다면 정보를 표시해준다.
    /// 펫이 없다면 정보를 비워준다.
    /// </summary>
    void RefreshPets()
    {
        // 펫 컬렉션 전체에 걸쳐 정보 갱신
        for(int i = 0; i < Common.COLLECT_PET_MAX; i++)
        {
            RefreshPet(i);
        }
    }

    /// <summary>
    /// Always rebuilds the slot from scratch; an invalid slot or animal kind leaves it empty.
    /// </summary>
    void RefreshPet(int num)
    {
        int petKind = CommonData.GetPetKind(num);
        string prefabPath = null;

        // 펫 갱신 이전에 펫 정보를 삭제해준다
        // 오브젝트에 펫 정보를 담아두지 않고 펫 정보를 찾아서 갱신하기가 너무 힘들다
        // 펫 컬렉션에서 펫 정보를 삭제하는 경우를 위해 삭제 코드는 필요하다.
        if (petPrefaps[num] != null)
        {
            petPrefaps[num].SetActive(false);
            Destroy(petPrefaps[num].gameObject);
            petPrefaps[num] = null;
        }
        // 오브젝트 정보 파악
        // 데이터 범위가 너무 작으면 생기는 데이터 없는 펫
        // 데이터 파악
        if (!Common.CheckPetCollectNum(num)) return;
        if (!Common.CheckMissionAnimalKind(petKind)) return;

        prefabPath = Common.MISSION_ANIMAL_INFO[petKind].GetPrefebs();

        // The prefab path comes from the animal info table, and the prefab must carry a
        // PetMainAction component.
        petPrefaps[num] = (GameObject)Instantiate(Resources.Load(prefabPath));

        // 오브젝트의 부모 설정
        petPrefaps[num].transform.parent = this.transform;

        // 오브젝트의 위치 설정
        petPrefaps[num].transform.position = Common.PET_WANDER_CENTER;

        // 오브젝트의 액션 설정
        petPrefaps[num].GetComponent<PetMainAction>().enabled = true;

        // 오브젝트의 컬랙션 번호 설정
        petPrefaps[num].GetComponent<PetMainAction>().petNum = num;

        // 오브젝트의 방향 설정
        petPrefaps[num].transform.eulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
    }

    /// <summary>
    /// 펫 레벨업 시 파티클 이펙트 실행
    /// </summary>
    /// <param name="num">펫 컬렉션 번호</param>
    public void SuccessLevelUp(int num)
    {
        // Does nothing when the slot is out of range or has no spawned pet.
        if (Common.CheckPetCollectNum(num) && petPrefaps[num] != null)
        {
            // Rotated 90 degrees about the left axis so the particle effect points upward.
            Instantiate(levelupParticle, petPrefaps[num].transform.position, Quaternion.AngleAxis(90.0f, Vector3.left));
        }
    }
}
