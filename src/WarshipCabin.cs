/*
 * Keeps one ship cabin's three sailor slots as two index-aligned lists, sailors and position
 * states. Callers fill them with ResetCabin followed by paired AddPositionState and AddSailor
 * calls. Slot states are recomputed from the player's level and from occupancy whenever they are
 * read. The cabin type picks each slot's post, and fight properties are summed over the occupied
 * slots.
 */
using System.Collections.Generic;

public class WarshipCabin
{
	/// <summary>
	/// Decides whether the slots map to gunner posts or seaman-side posts; defaults to gunner.
	/// </summary>
	public SailorType cabinType = SailorType.GUNNER;
	
	/*
	 0 无法招募状态 未解锁
	 1 可招募状态 未招募
	 2 已招募
	 */
	private List<byte> positionStateList = new List<byte> ();
	
	private List<SailorData> sailorList = new List<SailorData>();
	
	public WarshipCabin ()
	{
	}
	
	public List<SailorData> GetSailorList (){
		return sailorList;
	}
	
	public void AddSailor (SailorData sailorData)
	{
		sailorList.Add (sailorData);
	}
	
	public List<byte> GetPositionStateList ()
	{
		// Overwrites slots 0 to 2 in place, so both lists need at least three entries. Each slot's
		// unlock level comes from the open info of base, base+2 and base+4, where base is
		// MAIN_GUNNER or SEAMAN.
		byte needSailorType = 0;
		if(cabinType == SailorType.GUNNER)
		{
			needSailorType = (byte)SailorPostType.MAIN_GUNNER;
		}
		else
		{
			needSailorType = (byte)SailorPostType.SEAMAN;
		}
		for (int i = 0; i < 3; i++) {
			if (GameManager.GetInstance().GetPlayer().level>=SailorPool.GetOpenInfo(needSailorType).needCaptainLv)
			{
				if(sailorList[i] != null)
				{
					positionStateList[i] = (byte)PositionState.RECEIVED;
				}
				else
				{
					positionStateList[i] = (byte)PositionState.CAN_RECEIVE;
				}
			}
			else
			{
				positionStateList[i] = (byte)PositionState.LOCK;
			}
			needSailorType+=2;
		}
		return positionStateList;
	}
	
	public void AddPositionState (byte state)
	{
		positionStateList.Add (state);
	}
	
	public FightPropertyTable GetFightProperty(){
		FightPropertyTable fightProperty = new FightPropertyTable();
		foreach (SailorData data in sailorList){
			if(data != null)
			fightProperty.MergeTable(data.GetFightProperty());
		}
		return fightProperty;
	}
	
	public void ResetCabin(){
		sailorList.Clear();
		positionStateList.Clear();
	}

	/// <summary>
	/// Sailors are detached from the ship and their slots set to null rather than removed, so list
	/// counts stay the same; every state becomes LOCK.
	/// </summary>
	public void LockCabin()
	{
		foreach (SailorData tmpSailor in sailorList)
		{
			if(tmpSailor!=null)
			{
				tmpSailor.shipId = 0;
			}
		}
		for (int i = 0; i < sailorList.Count; i++) {
			sailorList[i] = null;
		}
		for (int i = 0; i < positionStateList.Count; i++) {
			positionStateList[i] = (byte)PositionState.LOCK;
		}
	}
	
	public SailorPostType GetSailorPostTypeByIndex(int index)
	{
		if(cabinType == SailorType.GUNNER)
		{
			switch (index) {
			case 0:
				return SailorPostType.MAIN_GUNNER;
			case 1:
				return SailorPostType.PIERCING_GUNNER;
			case 2:
				return SailorPostType.PRECISION_GUNNER;
			}
		}
		else
		{
			switch (index) {
			case 0:
				return SailorPostType.SEAMAN;
			case 1:
				return SailorPostType.MECHANIC;
			case 2:
				return SailorPostType.HELMSMAN;
			}
		}
		// An index outside 0 to 2 falls back to MAIN_GUNNER, even for a seaman cabin.
		return SailorPostType.MAIN_GUNNER;
	}
	
	
	/// <summary>
	/// Counts the stored states as they are, without the level and occupancy recompute that
	/// GetPositionStateList does.
	/// </summary>
	public int GetInPositionSailorCount(){
		int count = 0;
		for (int i = 0; i < positionStateList.Count; i++) {
		   if(positionStateList[i] == (byte)PositionState.RECEIVED)
		   {
			count ++;
			}
		}
		return count;
	}
}
