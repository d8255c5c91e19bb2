/*
 * Lets the player place collected furniture on a square grid inside a house, and shows each item's
 * state in a UI list. Each collection slot number indexes the parallel arrays in
 * CommonData.saveData, the houseObject array and the interior UI arrays. OnInteriorFurniture
 * starts an edit, which is held in the trans fields; the move and rotate buttons change only those
 * fields. Each change goes through RefreshHouseMove, which repositions the model and reruns
 * CheckFurnitureCrash to rebuild the occupancy grids, show the overlay quads and hide the OK
 * button while the edited item overlaps another. OK, Cancel, Trash and Skim end the edit through
 * CommonData calls, then rebuild the model and list entry from save data.
 */
using UnityEngine;
using UnityEngine.UI;

public class HouseFurnitures : MonoBehaviour
{
    /// <summary>
    /// The interior UI arrays are indexed by collection slot number, and RefreshInteriors reads
    /// indexes up to COLLECT_FURNITURE_MAX - 1, so each array needs at least that many entries.
    /// </summary>
    public GameObject[] interiorFurniturePanel;
    public Button[] interiorButton;
    public Text[] interiorName;
    public Image[] interiorImage;
    public Text[] interiorText;

    public RectTransform furnitureScrollViewContentRect;
    public Button furnitureOk;

    /// <summary>
    /// The instantiated prefab for each collection slot, or null when nothing is shown for that
    /// slot; RefreshHouseCreate destroys and replaces these objects.
    /// </summary>
    private GameObject[] houseObject = new GameObject[Common.COLLECT_FURNITURE_MAX];
    /// <summary>
    /// Edit state: transIs marks an edit in progress and transNum is the slot being edited, with -1
    /// when none. transX, transZ and transR are the candidate cell and rotation (0 or 1), which are
    /// only written to save data through CommonData.DecoFurniture.
    /// </summary>
    public bool transIs = false;
    public int transNum = -1;
    public int transX = 1;
    public int transZ = 1;
    public int transR = 0;

    public Material redMaterial;
    public Material blueMaterial;
    /// <summary>
    /// Occupancy grids indexed [x, z]: furnitureIsOld marks cells covered by every placed item
    /// except the one being edited, and furnitureIsNew marks the cells the edited item would cover
    /// at its candidate position.
    /// </summary>
    public bool[,] furnitureIsOld = new bool[Common.HOUSE_INTERIOR_FURNITURE_SIZE, Common.HOUSE_INTERIOR_FURNITURE_SIZE];
    public bool[,] furnitureIsNew = new bool[Common.HOUSE_INTERIOR_FURNITURE_SIZE, Common.HOUSE_INTERIOR_FURNITURE_SIZE];
    /// <summary>
    /// One flat quad per grid cell for each grid, created once in CreateFurnitureArea and then only
    /// moved and toggled, never recreated.
    /// </summary>
    private GameObject[,] furnitureQuadOld = new GameObject[Common.HOUSE_INTERIOR_FURNITURE_SIZE, Common.HOUSE_INTERIOR_FURNITURE_SIZE];
    private GameObject[,] furnitureQuadNew = new GameObject[Common.HOUSE_INTERIOR_FURNITURE_SIZE, Common.HOUSE_INTERIOR_FURNITURE_SIZE];

    public GameObject furnitureDeletePanel;
    public Text furnitureDeleteDesc;
    public Text furnitureDeleteName;
    public Image furnitureDeleteImage;
    public Text furnitureDeleteOK;
    public Text furnitureDeleteCancel;

    public AudioClip clickSound;

    void Start()
    {
        // The quads must exist before RefreshHouses runs, because each RefreshHouseMove calls
        // CheckFurnitureCrash, which calls SetActive on every quad; a null entry would throw a
        // NullReferenceException.
        CreateFurnitureArea();
        RefreshFurnitureArea();
        RefreshHouses();
        RefreshInteriors();
        RefreshFurniturePanel();
        furnitureDeleteDesc.text = CommonData.languageManager.GetTextValue("Msg.FurnitureDeleteConfirm");
        furnitureDeleteOK.text = CommonData.languageManager.GetTextValue("Btn.Delete");
        furnitureDeleteCancel.text = CommonData.languageManager.GetTextValue("Btn.Cancel");
    }

    void Update()
    {

    }

    public void CreateFurnitureArea()
    {
        for (int x = 0; x < Common.HOUSE_INTERIOR_FURNITURE_SIZE; x++)
        {
            for (int z = 0; z < Common.HOUSE_INTERIOR_FURNITURE_SIZE; z++)
            {
                // Rotating the primitive quad 90 degrees about X makes it lie flat on the floor
                // plane, so it can mark a cell from above.
                furnitureQuadOld[x, z] = GameObject.CreatePrimitive(PrimitiveType.Quad);
                furnitureQuadOld[x, z].transform.eulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
                // Old-occupancy quads use redMaterial, and the new-footprint quads below use
                // blueMaterial. All quads start hidden until an edit makes CheckFurnitureCrash
                // show them.
                furnitureQuadOld[x, z].GetComponent<Renderer>().material = redMaterial;
                furnitureQuadOld[x, z].SetActive(false);
            }
        }
        for (int x = 0; x < Common.HOUSE_INTERIOR_FURNITURE_SIZE; x++)
        {
            for (int z = 0; z < Common.HOUSE_INTERIOR_FURNITURE_SIZE; z++)
            {
                furnitureQuadNew[x, z] = GameObject.CreatePrimitive(PrimitiveType.Quad);
                furnitureQuadNew[x, z].transform.eulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
                furnitureQuadNew[x, z].GetComponent<Renderer>().material = blueMaterial;
                furnitureQuadNew[x, z].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Places grid cell (x, z) at world (x + START_X, z + START_Y). This is the same mapping
    /// RefreshHouseMove uses for furniture, so quads and models line up cell for cell.
    /// </summary>
    public void RefreshFurnitureArea()
    {
        float start_x = Common.HOUSE_INTERIOR_FURNITURE_START_X;
        float start_y = Common.HOUSE_INTERIOR_FURNITURE_START_Y;
        for (int x = 0; x < Common.HOUSE_INTERIOR_FURNITURE_SIZE; x++)
        {
            for (int z = 0; z < Common.HOUSE_INTERIOR_FURNITURE_SIZE; z++)
            {
                // Quads sit at height 4.10, just above the furniture base height of 4.00 used in
                // RefreshHouseMove.
                furnitureQuadOld[x, z].transform.position = new Vector3(x + start_x, 4.10f, z + start_y);
            }
        }
        for (int x = 0; x < Common.HOUSE_INTERIOR_FURNITURE_SIZE; x++)
        {
            for (int z = 0; z < Common.HOUSE_INTERIOR_FURNITURE_SIZE; z++)
            {
                furnitureQuadNew[x, z].transform.position = new Vector3(x + start_x, 4.10f, z + start_y);
            }
        }
    }

    public void RefreshHouses()
    {
        for (int num = 0; num < Common.COLLECT_FURNITURE_MAX; num++)
        {
            RefreshHouse(num);
        }
    }

    /// <summary>
    /// Rebuilds the model for one slot, then positions it; the order matters, because
    /// RefreshHouseMove only moves an object that RefreshHouseCreate has already made.
    /// </summary>
    public void RefreshHouse(int num)
    {
        RefreshHouseCreate(num);
        RefreshHouseMove(num);
    }

    /// <summary>
    /// Destroys any existing model for the slot and instantiates a fresh prefab only when the slot
    /// is enabled and in use. The prefab path comes from the slot's kind, and the whole block is
    /// skipped when the slot number or kind fails the Common checks, or when the path is null or
    /// empty.
    /// </summary>
    public void RefreshHouseCreate(int num)
    {
        int kind = CommonData.GetFurnitureKind(num);
        string path = CommonData.PathFurniturePrefab(kind);
        if (Common.CheckFurnitureCollectNum(num) && Common.CheckFurnitureKindNum(kind) && (path != null && path.Length > 0))
        {
            bool enable = CommonData.saveData.furnitureEnable[num];
            bool use = CommonData.saveData.furnitureUse[num];
            // While this slot is being edited, it is treated as in use. This lets an enabled item
            // that is not yet placed appear in the room so the player can position it.
            if (num == transNum && transIs == true)
            {
                use = true;
            }
            if (houseObject[num] != null)
            {
                Destroy(houseObject[num].gameObject);
                houseObject[num] = null;
            }
            if (enable == true && use == true)
            {
                houseObject[num] = (GameObject)Instantiate(Resources.Load(path));
                houseObject[num].transform.parent = transform;
            }
            if (enable == true && use == true && houseObject[num] != null)
            {
                houseObject[num].gameObject.SetActive(true);
            }
        }
        else if (houseObject[num] != null)
        {
            Destroy(houseObject[num].gameObject);
        }
    }

    public void RefreshHouseMoves()
    {
        for (int num = 0; num < Common.COLLECT_FURNITURE_MAX; num++)
        {
            RefreshHouseMove(num);
        }
    }

    /// <summary>
    /// Moves one slot's model to its saved cell and rotation, or to the candidate trans values
    /// while it is being edited. It then recomputes overlap for the whole grid and shows the OK
    /// button only when nothing collides.
    /// </summary>
    public void RefreshHouseMove(int num)
    {
        float start_x = Common.HOUSE_INTERIOR_FURNITURE_START_X;
        float start_y = Common.HOUSE_INTERIOR_FURNITURE_START_Y;
        if (Common.CheckFurnitureCollectNum(num))
        {
            int x = CommonData.saveData.furniturePosx[num];
            int z = CommonData.saveData.furniturePosy[num];
            int rot = CommonData.saveData.furnitureRot[num];
            if (num == transNum && transIs == true)
            {
                x = transX;
                z = transZ;
                rot = transR;
            }
            if (houseObject[num] != null)
            {
                // For example, cell (2, 5) maps to world (2 + START_X, 4.00, 5 + START_Y).
                houseObject[num].transform.position = new Vector3(x + start_x, 4.00f, z + start_y);
                // Rotation 0 gives a yaw of 0 degrees; any other stored value gives a yaw of 90
                // degrees.
                if (rot == 0)
                {
                    houseObject[num].transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                }
                else
                {
                    houseObject[num].transform.eulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
                }
            }
        }
        // This runs even when the slot number is invalid or has no model, so every call refreshes
        // the grids, the quads and the OK button.
        if (CheckFurnitureCrash())
        {
            if (furnitureOk != null)
            {
                furnitureOk.gameObject.SetActive(false);
            }
        }
        else
        {
            if (furnitureOk != null)
            {
                furnitureOk.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// For each slot that CheckHouseOver reports as outside the grid, calls
    /// CommonData.SkimFurniture and logs a message when it returns true. Because of short-circuit
    /// evaluation, SkimFurniture is only called for such slots. All models and list entries are
    /// then rebuilt from the updated save data.
    /// </summary>
    public void RefreshHouseOvers()
    {
        for (int num = 0; num < Common.COLLECT_FURNITURE_MAX; num++)
        {
            if (CheckHouseOver(num) && CommonData.SkimFurniture(num))
            {
                CommonData.InputMsg("Refresh furniture");
            }
        }
        RefreshHouses();
        RefreshInteriors();
    }

    /// <summary>
    /// Tests a placed, enabled, in-use item against the far edge of the grid using its saved
    /// position. Kinds whose GetOver() is true are never reported. Only the high side is compared:
    /// the cell after x or z from Common.safeDataIntInc for 3-wide footprints, or x and z
    /// themselves for single cells.
    /// </summary>
    public bool CheckHouseOver(int num)
    {
        int max = Common.HOUSE_INTERIOR_FURNITURE_SIZE;
        int kind = CommonData.GetFurnitureKind(num);
        if (Common.CheckFurnitureCollectNum(num) && Common.CheckFurnitureKindNum(kind) && Common.INTERIOR_FURNITURE_INFO[kind].GetOver() == false &&
            CommonData.saveData.furnitureEnable[num] == true && CommonData.saveData.furnitureUse[num] == true)
        {
            int x = CommonData.saveData.furniturePosx[num];
            int z = CommonData.saveData.furniturePosy[num];
            int rot = CommonData.saveData.furnitureRot[num];
            Vector2 size = Common.INTERIOR_FURNITURE_INFO[kind].GetSize();
            // The footprint is chosen here the same way as in RefreshHouseIsOld: a 3x3 size spans
            // both axes, a width of 3 spans x at rotation 0 or z at rotation 1, and any other size
            // or rotation covers only the centre cell.
            if (size.x == 3f && size.y == 3f)
            {
                if (max <= Common.safeDataIntInc(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)) return true;
                if (max <= Common.safeDataIntInc(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)) return true;
            }
            else if (size.x == 3f && rot == 0)
            {
                if (max <= Common.safeDataIntInc(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)) return true;
            }
            else if (size.x == 3f && rot == 1)
            {
                if (max <= Common.safeDataIntInc(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)) return true;
            }
            else
            {
                if (max <= x) return true;
                if (max <= z) return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clears the old-occupancy grid and marks it with every slot except transNum. The edited item
    /// is left out so that it cannot collide with its own saved position.
    /// </summary>
    public void RefreshHouseIsOlds()
    {
        for (int x = 0; x < Common.HOUSE_INTERIOR_FURNITURE_SIZE; x++)
        {
            for (int z = 0; z < Common.HOUSE_INTERIOR_FURNITURE_SIZE; z++)
            {
                furnitureIsOld[x, z] = false;
            }
        }
        for (int num = 0; num < Common.COLLECT_FURNITURE_MAX; num++)
        {
            if (num != transNum)
            {
                RefreshHouseIsOld(num);
            }
        }
    }

    /// <summary>
    /// Old-occupancy quads are only visible during an edit, so outside editing the grid is still
    /// computed but nothing is drawn.
    /// </summary>
    public void RefreshHouseQuadOlds()
    {
        for (int x = 0; x < Common.HOUSE_INTERIOR_FURNITURE_SIZE; x++)
        {
            for (int z = 0; z < Common.HOUSE_INTERIOR_FURNITURE_SIZE; z++)
            {
                if (furnitureIsOld[x, z] == true && transIs == true)
                {
                    furnitureQuadOld[x, z].SetActive(true);
                }
                else
                {
                    furnitureQuadOld[x, z].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Marks the cells covered by one slot at its saved position. The same validity, GetOver,
    /// enable and in-use filters as CheckHouseOver apply, so items that are not placed add nothing.
    /// </summary>
    public void RefreshHouseIsOld(int num)
    {
        int kind = CommonData.GetFurnitureKind(num);
        if (Common.CheckFurnitureCollectNum(num) && Common.CheckFurnitureKindNum(kind) && Common.INTERIOR_FURNITURE_INFO[kind].GetOver() == false &&
            CommonData.saveData.furnitureEnable[num] == true && CommonData.saveData.furnitureUse[num] == true)
        {
            int x = CommonData.saveData.furniturePosx[num];
            int z = CommonData.saveData.furniturePosy[num];
            int rot = CommonData.saveData.furnitureRot[num];
            Vector2 size = Common.INTERIOR_FURNITURE_INFO[kind].GetSize();
            if (size.x == 3f && size.y == 3f)
            {
                // The nine cells of a 3x3 footprint centred on (x, z). The neighbour indexes come
                // from Common.safeDataIntDec and safeDataIntInc with bounds 0 and the grid size,
                // and are used directly as array indexes.
                furnitureIsOld[Common.safeDataIntDec(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), Common.safeDataIntDec(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsOld[x, Common.safeDataIntDec(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsOld[Common.safeDataIntInc(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), Common.safeDataIntDec(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsOld[Common.safeDataIntDec(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), z] = true;
                furnitureIsOld[x, z] = true;
                furnitureIsOld[Common.safeDataIntInc(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), z] = true;
                furnitureIsOld[Common.safeDataIntDec(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), Common.safeDataIntInc(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsOld[x, Common.safeDataIntInc(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsOld[Common.safeDataIntInc(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), Common.safeDataIntInc(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
            }
            else if (size.x == 3f && rot == 0)
            {
                // At rotation 0, a 3-wide item spans x - 1 to x + 1 on row z; at rotation 1, it
                // spans z - 1 to z + 1 on column x.
                furnitureIsOld[Common.safeDataIntDec(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), z] = true;
                furnitureIsOld[x, z] = true;
                furnitureIsOld[Common.safeDataIntInc(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), z] = true;
            }
            else if (size.x == 3f && rot == 1)
            {
                furnitureIsOld[x, Common.safeDataIntDec(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsOld[x, z] = true;
                furnitureIsOld[x, Common.safeDataIntInc(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
            }
            else
            {
                furnitureIsOld[x, z] = true;
            }
        }
    }

    /// <summary>
    /// Clears the new-footprint grid and marks only the edited slot at its candidate position.
    /// </summary>
    public void RefreshHouseIsNews()
    {
        for (int x = 0; x < Common.HOUSE_INTERIOR_FURNITURE_SIZE; x++)
        {
            for (int z = 0; z < Common.HOUSE_INTERIOR_FURNITURE_SIZE; z++)
            {
                furnitureIsNew[x, z] = false;
            }
        }
        RefreshHouseIsNew(transNum);
    }

    public void RefreshHouseQuadNews()
    {
        for (int x = 0; x < Common.HOUSE_INTERIOR_FURNITURE_SIZE; x++)
        {
            for (int z = 0; z < Common.HOUSE_INTERIOR_FURNITURE_SIZE; z++)
            {
                if (furnitureIsNew[x, z] == true && transIs == true)
                {
                    furnitureQuadNew[x, z].SetActive(true);
                }
                else
                {
                    furnitureQuadNew[x, z].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Unlike RefreshHouseIsOld, this does not require furnitureUse. An enabled item that has not
    /// been placed yet still gets a footprint while it is being positioned, and it reads the trans
    /// fields instead of save data.
    /// </summary>
    public void RefreshHouseIsNew(int num)
    {
        int kind = CommonData.GetFurnitureKind(num);
        if (Common.CheckFurnitureCollectNum(num) && Common.CheckFurnitureKindNum(kind) && Common.INTERIOR_FURNITURE_INFO[kind].GetOver() == false &&
            CommonData.saveData.furnitureEnable[num] == true)
        {
            int x = transX;
            int z = transZ;
            int rot = transR;
            Vector2 size = Common.INTERIOR_FURNITURE_INFO[kind].GetSize();
            if (size.x == 3f && size.y == 3f)
            {
                furnitureIsNew[Common.safeDataIntDec(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), Common.safeDataIntDec(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsNew[x, Common.safeDataIntDec(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsNew[Common.safeDataIntInc(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), Common.safeDataIntDec(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsNew[Common.safeDataIntDec(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), z] = true;
                furnitureIsNew[x, z] = true;
                furnitureIsNew[Common.safeDataIntInc(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), z] = true;
                furnitureIsNew[Common.safeDataIntDec(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), Common.safeDataIntInc(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsNew[x, Common.safeDataIntInc(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsNew[Common.safeDataIntInc(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), Common.safeDataIntInc(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
            }
            else if (size.x == 3f && rot == 0)
            {
                furnitureIsNew[Common.safeDataIntDec(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), z] = true;
                furnitureIsNew[x, z] = true;
                furnitureIsNew[Common.safeDataIntInc(x, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1), z] = true;
            }
            else if (size.x == 3f && rot == 1)
            {
                furnitureIsNew[x, Common.safeDataIntDec(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
                furnitureIsNew[x, z] = true;
                furnitureIsNew[x, Common.safeDataIntInc(z, 0, Common.HOUSE_INTERIOR_FURNITURE_SIZE, 1)] = true;
            }
            else
            {
                furnitureIsNew[x, z] = true;
            }
        }
    }

    /// <summary>
    /// Rebuilds both grids, updates the quads, then returns true at the first cell marked in both
    /// grids. The grids and quads are rebuilt before the scan, so they are current even when a
    /// collision is found early.
    /// </summary>
    public bool CheckFurnitureCrash()
    {
        RefreshHouseIsOlds();
        RefreshHouseIsNews();
        RefreshHouseQuadOlds();
        RefreshHouseQuadNews();
        for (int x = 0; x < Common.HOUSE_INTERIOR_FURNITURE_SIZE; x++)
        {
            for (int z = 0; z < Common.HOUSE_INTERIOR_FURNITURE_SIZE; z++)
            {
                if (furnitureIsOld[x, z] == true && furnitureIsNew[x, z] == true)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true when the footprint for the candidate position and rotation would leave the grid
    /// on either side. Every move and rotate button checks this before it changes the trans fields.
    /// Overlap with other furniture is not checked here; it only hides the OK button.
    /// </summary>
    public bool CheckFurnitureOut(int movX, int movY, int movR)
    {
        int kind = CommonData.GetFurnitureKind(transNum);
        int max = Common.HOUSE_INTERIOR_FURNITURE_SIZE;
        if (Common.CheckFurnitureCollectNum(transNum) && Common.CheckFurnitureKindNum(kind) && CommonData.saveData.furnitureEnable[transNum] == true)
        {
            int x = movX;
            int z = movY;
            int rot = movR;
            Vector2 size = Common.INTERIOR_FURNITURE_INFO[kind].GetSize();
            // For example, if the grid size were 8, a 3x3 centre would have to stay in 1..6 on
            // both axes, while a single cell could use 0..7.
            if (size.x == 3f && size.y == 3f)
            {
                if (x - 1 < 0) return true;
                if (x + 1 >= max) return true;
                if (z - 1 < 0) return true;
                if (z + 1 >= max) return true;
            }
            else if (size.x == 3f && rot == 0)
            {
                if (x - 1 < 0) return true;
                if (x + 1 >= max) return true;
                if (z - 0 < 0) return true;
                if (z + 0 >= max) return true;
            }
            else if (size.x == 3f && rot == 1)
            {
                if (x - 0 < 0) return true;
                if (x + 0 >= max) return true;
                if (z - 1 < 0) return true;
                if (z + 1 >= max) return true;
            }
            else
            {
                if (x - 0 < 0) return true;
                if (x + 0 >= max) return true;
                if (z - 0 < 0) return true;
                if (z + 0 >= max) return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Ends the edit. transNum drops to -1, which is why every caller copies transNum into a local
    /// before calling this, so the refresh that follows still targets the edited slot.
    /// </summary>
    private void InitFurnitureTrans()
    {
        transIs = false;
        transNum = -1;
        transX = 3;
        transZ = 3;
        transR = 0;
    }

    /// <summary>
    /// Packs the list entries of enabled slots left to right, each 5% of the parent width; for
    /// example, the third enabled slot (slot 2) gets anchors x 0.10 to 0.15. Entries for disabled
    /// slots keep their old anchors, and RefreshInterior hides them.
    /// </summary>
    private void RefreshFurniturePanel()
    {
        int slot = 0;
        for (int num = 0; num < Common.COLLECT_FURNITURE_MAX; num++)
        {
            if (CommonData.saveData.furnitureEnable[num] == true)
            {
                interiorFurniturePanel[num].GetComponent<RectTransform>().anchorMin = new Vector2(slot * 0.05f, 0.0f);
                interiorFurniturePanel[num].GetComponent<RectTransform>().anchorMax = new Vector2((slot * 0.05f) + 0.05f, 1.0f);
                slot++;
            }
        }
    }

    /// <summary>
    /// Fills the delete-confirmation panel with the name and image of the slot being edited; the UI
    /// elements are optional and skipped when null.
    /// </summary>
    private void RefreshFurnitureTrashPanel()
    {
        int num = transNum;
        int kind = CommonData.GetFurnitureKind(num);
        if (Common.CheckFurnitureCollectNum(num) && Common.CheckFurnitureKindNum(kind))
        {
            if (furnitureDeleteName != null)
            {
                furnitureDeleteName.text = CommonData.languageManager.GetTextValue(Common.GetfurnitureKindName(kind));
            }
            if (furnitureDeleteImage != null)
            {
                furnitureDeleteImage.overrideSprite = Resources.Load<Sprite>(Common.GetFurnitureKindImage(kind));
            }
        }
    }

    /// <summary>
    /// Commits the candidate position. The edit ends and the model and list entry are rebuilt only
    /// when CommonData.DecoFurniture returns true, so on failure the edit stays open.
    /// </summary>
    public void OnInteriorFurnitureOk()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        int num = transNum;
        if (transIs == true && CommonData.DecoFurniture(num, transX, transZ, transR))
        {
            InitFurnitureTrans();
            RefreshHouse(num);
            RefreshInterior(num);
        }
    }

    /// <summary>
    /// Drops the candidate without saving. Because transIs is now false, RefreshHouse uses the
    /// saved state, so an item that was never placed is removed from the room again.
    /// </summary>
    public void OnInteriorFurnitureCancel()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        int num = transNum;
        if (transIs == true)
        {
            InitFurnitureTrans();
            RefreshHouse(num);
            RefreshInterior(num);
        }
    }

    /// <summary>
    /// Opens the confirmation panel when transNum is a valid slot of a valid kind; the delete
    /// itself happens in OnInteriorFurnitureTrashOK.
    /// </summary>
    public void OnInteriorFurnitureTrash()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        int num = transNum;
        int kind = CommonData.GetFurnitureKind(num);
        if (Common.CheckFurnitureCollectNum(num) && Common.CheckFurnitureKindNum(kind))
        {
            RefreshFurnitureTrashPanel();
            furnitureDeletePanel.SetActive(true);
        }
    }

    public void OnInteriorFurnitureTrashOK()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        int num = transNum;
        // The panel stays open and the edit continues if TrashFurniture returns false. On success,
        // the list is repacked because the slot may no longer be enabled.
        if (transIs == true && CommonData.TrashFurniture(num))
        {
            InitFurnitureTrans();
            RefreshHouse(num);
            RefreshInterior(num);
            RefreshFurniturePanel();
            furnitureDeletePanel.SetActive(false);
        }
    }

    public void OnInteriorFurnitureTrashCancel()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        furnitureDeletePanel.SetActive(false);
    }

    public void OnInteriorFurnitureSkim()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        int num = transNum;
        // The edit ends only when CommonData.SkimFurniture returns true, after which the slot is
        // rebuilt from save data.
        if (transIs == true && CommonData.SkimFurniture(num))
        {
            InitFurnitureTrans();
            RefreshHouse(num);
            RefreshInterior(num);
        }
    }

    /// <summary>
    /// Toggles between rotations 0 and 1. The bounds check uses the rotation being switched to,
    /// because a 3-wide item takes up a different axis once rotated.
    /// </summary>
    public void OnInteriorFurnitureRotate()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        if (transR == 0)
        {
            if (transIs == true && !CheckFurnitureOut(transX, transZ, 1))
            {
                transR = 1;
                RefreshHouseMove(transNum);
            }
        }
        else
        {
            if (transIs == true && !CheckFurnitureOut(transX, transZ, 0))
            {
                transR = 0;
                RefreshHouseMove(transNum);
            }
        }
    }

    /// <summary>
    /// The four direction buttons each move one cell along one axis: LeftUp is z + 1, LeftDown is x
    /// - 1, RightUp is x + 1 and RightDown is z - 1. Each move is refused only when it would leave
    /// the grid.
    /// </summary>
    public void OnInteriorFurnitureLeftUp()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        if (transIs == true && !CheckFurnitureOut(transX, transZ + 1, transR))
        {
            transZ += 1;
            RefreshHouseMove(transNum);
        }
    }

    public void OnInteriorFurnitureLeftDown()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        if (transIs == true && !CheckFurnitureOut(transX - 1, transZ, transR))
        {
            transX -= 1;
            RefreshHouseMove(transNum);
        }
    }

    /// <summary>
    /// Sets rotation 0, unlike OnInteriorFurnitureRotate, which toggles; RightRotate sets rotation
    /// 1.
    /// </summary>
    public void OnInteriorFurnitureLeftRotate()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        if (transIs == true && !CheckFurnitureOut(transX, transZ, 0))
        {
            transR = 0;
            RefreshHouseMove(transNum);
        }
    }

    public void OnInteriorFurnitureRightUp()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        if (transIs == true && !CheckFurnitureOut(transX + 1, transZ, transR))
        {
            transX += 1;
            RefreshHouseMove(transNum);
        }
    }

    public void OnInteriorFurnitureRightDown()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        if (transIs == true && !CheckFurnitureOut(transX, transZ - 1, transR))
        {
            transZ -= 1;
            RefreshHouseMove(transNum);
        }
    }
    public void OnInteriorFurnitureRightRotate()
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        if (transIs == true && !CheckFurnitureOut(transX, transZ, 1))
        {
            transR = 1;
            RefreshHouseMove(transNum);
        }
    }

    public void RefreshInteriors()
    {
        for (int num = 0; num < Common.COLLECT_FURNITURE_MAX; num++)
        {
            RefreshInterior(num);
        }
    }

    /// <summary>
    /// Shows one slot's list entry in one of three states: in use, with image and the "InUse"
    /// label; enabled but not in use, with image and a blank label; or neither, with the panel
    /// hidden. This reads the kind straight from saveData.furnitureKind, while the rest of the file
    /// uses CommonData.GetFurnitureKind.
    /// </summary>
    public void RefreshInterior(int num)
    {
        int kind = CommonData.saveData.furnitureKind[num];
        string imagepath = CommonData.PathFurnitureImage(kind);
        if (Common.CheckFurnitureCollectNum(num) && Common.CheckFurnitureKindNum(kind))
        {
            if (Common.CheckFurnitureKindNum(kind) && interiorName[num] != null)
            {
                interiorName[num].text = CommonData.languageManager.GetTextValue(Common.INTERIOR_FURNITURE_INFO[kind].GetName());
            }
            if (CommonData.saveData.furnitureUse[num] == true)
            {
                if (interiorFurniturePanel[num] != null)
                {
                    interiorFurniturePanel[num].SetActive(true);
                }
                if (interiorImage[num] != null && imagepath != null)
                {
                    interiorImage[num].sprite = Resources.Load<Sprite>(imagepath);
                }
                if (interiorText[num] != null)
                {
                    interiorText[num].text = CommonData.languageManager.GetTextValue("InUse");
                    // The colour components are 255/255, 255/255 and 0/255, which is yellow, and
                    // all three branches use the same colour.
                    interiorText[num].color = new Color(255f / 255f, 255f / 255f, 0f / 255f, 1.0f);
                }
            }
            else if (CommonData.saveData.furnitureEnable[num] == true)
            {
                if (interiorFurniturePanel[num] != null)
                {
                    interiorFurniturePanel[num].SetActive(true);
                }
                if (interiorImage[num] != null && imagepath != null)
                {
                    interiorImage[num].sprite = Resources.Load<Sprite>(imagepath);
                }
                if (interiorText[num] != null)
                {
                    interiorText[num].text = " ";
                    interiorText[num].color = new Color(255f / 255f, 255f / 255f, 0f / 255f, 1.0f);
                }
            }
            else
            {
                if (interiorFurniturePanel[num] != null)
                {
                    interiorFurniturePanel[num].SetActive(false);
                }
                if (interiorText[num] != null)
                {
                    interiorText[num].text = " ";
                    interiorText[num].color = new Color(255f / 255f, 255f / 255f, 0f / 255f, 1.0f);
                }
            }
        }
        else
        {
            if (interiorFurniturePanel[num] != null)
            {
                interiorFurniturePanel[num].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Entry point for a list button: starts an edit of slot num. An item already in use starts
    /// from its saved cell and rotation, an enabled but unplaced item starts at cell (1, 1) with
    /// rotation 0, and anything else is ignored. transIs is set before RefreshHouse so the model is
    /// created even when the item is not yet in use.
    /// </summary>
    public void OnInteriorFurniture(int num)
    {
        AudioSource.PlayClipAtPoint(clickSound, Vector3.zero, 2.0f);
        // The quads are repositioned at the start of each edit so they match the grid origin
        // before CheckFurnitureCrash shows them.
        RefreshFurnitureArea();
        if (CommonData.saveData.furnitureUse[num])
        {
            transIs = true;
            transNum = num;
            transX = CommonData.saveData.furniturePosx[num];
            transZ = CommonData.saveData.furniturePosy[num];
            transR = CommonData.saveData.furnitureRot[num];
            RefreshHouse(num);
            RefreshInterior(num);
        }
        else if (CommonData.saveData.furnitureEnable[num])
        {
            transIs = true;
            transNum = num;
            transX = 1;
            transZ = 1;
            transR = 0;
            RefreshHouse(num);
            RefreshInterior(num);
        }
    }
}
