/*
 * Player save data: version numbers, points, hearts, stage progress, and fixed-size pet and
 * furniture lists. Each list is a set of parallel arrays indexed by slot, where the Enable array
 * marks a slot as taken. Add fills the first free slot, Del clears a slot, and Shift closes a gap
 * by moving later slots down one place.
 */
using UnityEngine;

public class MaterialInfo {

	public int verMajor;
	public int verMinor;
	public int verModify;
	public int verBuild;

	public int point;
	public int posion;
	/// <summary>
	/// -1 appears to mean no stage has been chosen yet.
	/// </summary>
	public int stage = -1;
	public int heart = 5;
	public double heartChargeTimestamp;
	public int[] stageBattle = new int[Common.STAGE_KIND_MAX];
	public int[] animalCollect = new int[Common.MISSION_ANIMAL_MAX];
	
	public bool[] petEnable = new bool[Common.COLLECT_PET_MAX];
	public bool[] petUse = new bool[Common.COLLECT_PET_MAX];
	public int[] petKind = new int[Common.COLLECT_PET_MAX];
	public int[] petLevel = new int[Common.COLLECT_PET_MAX];

	public bool[] furnitureEnable = new bool[Common.COLLECT_FURNITURE_MAX];
	public bool[] furnitureUse = new bool[Common.COLLECT_FURNITURE_MAX];
	public int[] furnitureKind = new int[Common.COLLECT_FURNITURE_MAX];
	public int[] furniturePosx = new int[Common.COLLECT_FURNITURE_MAX];
	public int[] furniturePosy = new int[Common.COLLECT_FURNITURE_MAX];
	public int[] furnitureRot = new int[Common.COLLECT_FURNITURE_MAX];

	public bool settingRotation;

	/// <summary>
	/// Joins the four version parts with dots, for example 1.2.0.5.
	/// </summary>
	public string GetVersion()
	{
		return verMajor.ToString() + "." + verMinor.ToString() + "." + verModify.ToString() + "." + verBuild.ToString();
	}

	/// <summary>
	/// Indexes rejected by Common.CheckPetCollectNum are ignored, so nothing is written out of
	/// range.
	/// </summary>
	public void InitPet(int num)
	{
		if (Common.CheckPetCollectNum(num)) {
			petEnable [num] = false;
			petUse [num] = false;
			petKind [num] = Common.MISSION_ANIMAL_NULL;
			petLevel [num] = 0;
		}
	}

	/// <summary>
	/// Returns the lowest free slot, or COLLECT_PET_NULL when every slot is taken.
	/// </summary>
	public int GetPetEmpty()
	{
		for (int i = 0; i < Common.COLLECT_PET_MAX; i++) {
			if (!petEnable [i]) {
				return i;
			}
		}
		return Common.COLLECT_PET_NULL;
	}

	public int GetPetCnt()
	{
		int num = 0;
		for (int i = 0; i < Common.COLLECT_PET_MAX; i++) {
			if (petEnable [i]) {
				num++;
			}
		}
		return num;
	}

	public bool CheckPetFull()
	{
		if (GetPetEmpty () == Common.COLLECT_PET_NULL) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Moves slot src to slot dst and then clears src. This is a move, not a copy. Bad indexes do
	/// nothing.
	/// </summary>
	public void CopyPet(int src, int dst)
	{
		if ( 0 <= src && src < Common.COLLECT_PET_MAX && 0 <= dst && dst < Common.COLLECT_PET_MAX ) {
			petEnable [dst] = petEnable [src];
			petUse [dst] = petUse [src];
			petKind [dst] = petKind [src];
			petLevel [dst] = petLevel [src];
			InitPet (src);
		}
	}

	public bool DelPet(int num)
	{
		InitPet(num);
		return true;
	}

	/// <summary>
	/// Moves every slot after num down one place, so the last slot ends up cleared. For example,
	/// with four slots and num 1: slot 2 goes to 1, slot 3 goes to 2, and slot 3 is cleared. Call
	/// it after DelPet(num) to close the gap.
	/// </summary>
	public void ShiftPet(int num)
	{
		for (int i = num; i < (Common.COLLECT_PET_MAX - 1); i++) {
					CopyPet(i+1, i);
		}
	}

	/// <summary>
	/// A new pet starts at level 1 and not in use. The method returns false when the slot from
	/// GetPetEmpty fails the index check.
	/// </summary>
	public bool AddPet(int kind)
	{
		int pos = GetPetEmpty ();
		if (Common.CheckPetCollectNum (pos)) {
			petEnable[pos] = true;
			petUse[pos] = false;
			petKind [pos] = kind;
			petLevel[pos] = 1;
			return true;
		}
		return false;
	}

	public bool IsPet(int num)
	{
		if (Common.CheckPetCollectNum (num)) {
			return petEnable [num];
		}
		return false;
	}

	public bool CheckPetLevelMax(int num)
	{
		// Only taken slots count, so an empty slot never reports the maximum level.
		if (Common.CheckPetCollectNum (num) && IsPet (num) && (petLevel [num] >= Common.PET_MERGE_LEVEL_MAX)) {
			return true;
		}
		return false;
	}

	public void InitFurniture(int num)
	{
		if (Common.CheckFurnitureCollectNum(num)) {
			furnitureEnable[num] = false;
			furnitureUse[num] = false;
			furnitureKind[num] = Common.HOUSE_INTERIOR_FURNITURE_KIND_NULL;
			furniturePosx[num] = 0;
			furniturePosy[num] = 0;
			furnitureRot[num] = 0;
		}
	}
	
	/// <summary>
	/// Returns the lowest free slot, or COLLECT_FURNITURE_NULL when every slot is taken.
	/// </summary>
	public int GetFurnitureEmpty()
	{
		for (int i = 0; i < Common.COLLECT_FURNITURE_MAX; i++) {
			if (!furnitureEnable [i]) {
				return i;
			}
		}
		return Common.COLLECT_FURNITURE_NULL;
	}
	
	public int GetFurnitureCnt()
	{
		int num = 0;
		for (int i = 0; i < Common.COLLECT_FURNITURE_MAX; i++) {
			if (furnitureEnable [i]) {
				num++;
			}
		}
		return num;
	}
	
	public bool CheckFurniturFull()
	{
		if (GetFurnitureEmpty () == Common.COLLECT_FURNITURE_NULL) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Works like CopyPet: it copies all six arrays and then clears the source slot.
	/// </summary>
	public void CopyFurniture(int src, int dst)
	{
		if ( 0 <= src && src < Common.COLLECT_FURNITURE_MAX && 0 <= dst && dst < Common.COLLECT_FURNITURE_MAX ) {
			furnitureEnable [dst] = furnitureEnable [src];
			furnitureUse [dst] = furnitureUse [src];
			furnitureKind [dst] = furnitureKind [src];
			furniturePosx [dst] = furniturePosx[src];
			furniturePosy [dst] = furniturePosy[src];
			furnitureRot [dst] = furnitureRot[src];
			InitFurniture (src);
		}
	}
	
	public bool DelFurniture(int num)
	{
		InitFurniture(num);
		return true;
	}
	
	public void ShiftFurniture(int num)
	{
		for (int i = num; i < (Common.COLLECT_FURNITURE_MAX - 1); i++) {
			CopyFurniture(i+1, i);
		}
	}

	/// <summary>
	/// Places an owned item at the given position and rotation. Slots that are free or out of range
	/// return false and are left unchanged.
	/// </summary>
	public bool EnableFurniture(int num, int posX, int posY, int rot)
	{
		if (Common.CheckFurnitureCollectNum (num) && furnitureEnable [num]) {
						furnitureUse [num] = true;
						furniturePosx [num] = posX;
						furniturePosy [num] = posY;
						furnitureRot [num] = rot;
						return true;
				}
		return false;
	}

	/// <summary>
	/// Takes the item out of the room but keeps it owned: furnitureEnable stays true.
	/// </summary>
	public bool DisableFurniture(int num)
	{
		if (Common.CheckFurnitureCollectNum (num) && furnitureEnable [num]) {
			furnitureUse[num] = false;
			furniturePosx [num] = 0;
			furniturePosy [num] = 0;
			furnitureRot [num] = 0;
			return true;
		}
		return false;
	}
	
	public bool AddFurniture(int kind)
	{
		int pos = GetFurnitureEmpty ();
		if (Common.CheckFurnitureCollectNum (pos)) {
			furnitureEnable[pos] = true;
			furnitureUse[pos] = false;
			furnitureKind [pos] = kind;
			furniturePosx [pos] = 0;
			furniturePosy [pos] = 0;
			furnitureRot [pos] = 0;
			return true;
		}
		return false;
	}
	
	public bool IsFurniture(int num)
	{
		if (Common.CheckFurnitureCollectNum (num)) {
			return furnitureEnable [num];
		}
		return false;
	}

}
