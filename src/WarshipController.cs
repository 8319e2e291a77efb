/*
 * Owns the local player's fleet list and a separate friend-ship list. Ships are built by a fixed
 * sequence: info lookup, factory, unit collection, then ship souls. Init resets the fleet and asks
 * WarshipAction for data; IsEnd stays false until the parser sets the init flag. Fleet reads go
 * through GetWarshipList, which re-sorts the stored list by fight power on every call.
 * RefreshSpellBuff recomputes captain-on-ship buffs, first for each ship alone and then across the
 * team.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class WarshipController : IHandler
{
	private Player player;
    private bool initable;


    /// <summary>
    /// Resolved from the current game player on each access, not from the player stored on this
    /// controller.
    /// </summary>
    private ShipHouseController shipHouseController
    {
        get { return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse); }
    }
    
	public WarshipController (Player player)
	{
	this.player = player;
	}
	/// <summary>
	/// Stays null until Init runs, so list methods need Init first.
	/// </summary>
	private List<AbsWarship> warshipList;


    private List<AbsWarship> FriendShipList = new List<AbsWarship>();

	
	
	public HandlerType GetHanderType ()
	{
		return HandlerType.WARSHIP;
	}
	
	/// <summary>
	/// In test mode, ApplyShipList parses synchronously, so the fleet is built and the init flag
	/// set before Init returns.
	/// </summary>
	public void Init (Player oPlayer)
	{
		this.player = oPlayer;
		warshipList = new List<AbsWarship>();
        initable = false;
		WarshipAction.GetInstance().ApplyShipList();
	}
	
	public bool IsEnd ()
	{
        return initable;
    }
    public void SetIsInitFinish(bool b)
    {
        initable = b;
    }
	
	public void SetWarshipList(List<AbsWarship> warshipList){
		this.warshipList = warshipList;
	}
	
	/// <summary>
	/// Sorting sets the static AbsWarship.sortType, which affects later sorts of any AbsWarship
	/// list. With NeedNpc true, the stored list itself comes back, so caller edits change the
	/// fleet; with false, a new list holds only non-NPC ships.
	/// </summary>
	public List<AbsWarship> GetWarshipList(bool NeedNpc = true){
        AbsWarship.sortType = AbsWarship.SortType.FightPwoer;
        warshipList.Sort();
        List<AbsWarship> list = new List<AbsWarship>();
        if (NeedNpc == true)
        {
            return warshipList;
        }
        else
        {
            for(int i = 0;i<warshipList.Count;i++)
            {
                if (!warshipList[i].isNPC)
                {
                    list.Add(warshipList[i]);
                }
            }
        }
        return list;
	}
	public AbsWarship GetFirstShip()
	{
		// Returns the first non-null, non-NPC ship in fight-power order, or null when there is
		// none.
		List<AbsWarship> list = GetWarshipList(false);
		for(int i = 0;i <list.Count ;i++)
		{
			AbsWarship curMain = list[i];
			if(curMain!= null)
			{
				return curMain;
			}
		}
		return null;
	}
	

    /// <summary>
    /// Wraps around the sorted list including NPC ships: with three ships, the one at index 2 leads
    /// to index 0. An unknown id returns null.
    /// </summary>
    public AbsWarship GetNextWarship(int curShipId)
    {
        List<AbsWarship> list = GetWarshipList();
        for(int i =0;i<list.Count;i++)
        {
            if (list[i].id==curShipId)
            {
                if(i == list.Count-1)
                {
                    return list[0];
                }
                else
                {
                    return list[i + 1];
                }
            }
        }
        return null;

    }
    /// <summary>
    /// Sorts with the current sortType, then reverses by inserting each ship at the front: A, B, C
    /// becomes C, B, A.
    /// </summary>
    public List<AbsWarship> GetWarshipListSort()
    {
        List<AbsWarship> list = GetWarshipList();
        list.Sort();
        List<AbsWarship> tmpList = new List<AbsWarship>();
        foreach (AbsWarship sh in list)
        {
            tmpList.Insert(0, sh);
        }
        return tmpList;
    }
	/// <summary>
	/// The result of NewWarShip is appended even when it is null.
	/// </summary>
	public AbsWarship AddWarship (int warshipInfoId)
	{
                AbsWarship warship = NewWarShip(warshipInfoId, GameManager.GetInstance().GetPlayer());
		warshipList.Add(warship);
		return warship;
	}
	/// <summary>
	/// The pool lookup always runs, but a non-null tmpInfo replaces its result. The ship's id is
	/// set to warshipInfoId. The unit collection is attached before it is built, and souls are
	/// initialised last. Returns null when no info is found.
	/// </summary>
	public AbsWarship NewWarShip(int warshipInfoId, Player oPlayer, WarshipInfo tmpInfo = null)
	{
		Debug.Log (warshipInfoId);
		WarshipInfo info = WarshipPool.GetWarshipInfo(warshipInfoId);
        

        if(tmpInfo != null)
        {
            info = tmpInfo;
        }
        if (info == null)
        {
            return null;
        }
        Debug.Log(info.typeId);
        AbsWarship warship = WarshipFactory.CreateWarship (info.typeId);
		warship.id = warshipInfoId;
		warship.SetPlayer(oPlayer);
		warship.Init ();
		UnitCollection unitCollection = new UnitCollection (oPlayer);
		warship.SetUnitCollection (unitCollection);
		unitCollection.Init (oPlayer, warship);
		unitCollection.BuildUnit ();
        warship.InitWarShipSoul();
        return warship;
	}
	
	public AbsWarship GetWarship (int warshipId)
	{
		AbsWarship targetWarship = null;
		for (int i = 0; i < warshipList.Count; i++) {
			if (warshipId == warshipList [i].id) {
				targetWarship = warshipList [i];
				break;
			}
		}
		return targetWarship;
	}
	
	public void DeleteWarship (int id)
	{
		AbsWarship target = GetWarship (id);
		warshipList.Remove (target);
	}
	
	/// <summary>
	/// Team slots are cleared of their ships before the fleet list is emptied.
	/// </summary>
	public void ClearAllShip ()
	{
        for(int i = 0;i<shipHouseController.WarShipTeam.TeamList.Count;i++)
        {
		shipHouseController.WarShipTeam.TeamList [i].ship = null;
               }
		warshipList.Clear ();
	}
	


    public AbsWarship AddFriendShip(int id)
    {
        // Friend ships are built with a null player.
        AbsWarship warship = NewWarShip(id, null);
        FriendShipList.Add(warship);
        return warship;
    }
    public List<AbsWarship> GetFriendList()
    {
        return FriendShipList;
    }
    public AbsWarship GetFriendShip(int id)
    {
        AbsWarship targetWarship = null;
        for (int i = 0; i < FriendShipList.Count; i++)
        {
            if (id == FriendShipList[i].id)
            {
                targetWarship = FriendShipList[i];
                break;
            }
        }
        return targetWarship;
    }
    public void DeleteFriendShip(int id)
    {
        AbsWarship target = GetFriendShip(id);
        FriendShipList.Remove(target);
    }
    /// <summary>
    /// First pass: every fleet ship is reset and gets captain-on-ship spells aimed only at itself,
    /// then Balance(2) and a property reset. Second pass: team ships are reset again and recomputed
    /// with the whole team as targets, replacing their solo results. Null entries are skipped in
    /// both passes.
    /// </summary>
    public static void RefreshSpellBuff(List<AbsWarship> allShip, List<AbsWarship> teamShip)
    {
        foreach (AbsWarship warship in allShip)
        {
            if(warship == null)
            {
                continue;
            }
            warship.fightBuffController.Reset();
        }

        foreach (AbsWarship warship in allShip)
        {
            if (warship == null)
            {
                continue;
            }


            List<AbsWarship> arrTarget = new List<AbsWarship>();
            arrTarget.Add(warship);
            warship.UseSpellByFightPhasic(SpellFightPhasic.EVENT_CAPTAIN_ON_SHIP, arrTarget);


            warship.Balance(2);
            warship.ReSetFightProperty();
        }

        foreach (AbsWarship warship in teamShip)
        {
            if (warship == null)
            {
                continue;
            }
            warship.fightBuffController.Reset();
        }

        foreach (AbsWarship warship in teamShip)
        {
            if (warship == null)
            {
                continue;
            }

            warship.UseSpellByFightPhasic(SpellFightPhasic.EVENT_CAPTAIN_ON_SHIP, teamShip);
            warship.Balance(2);
            warship.ReSetFightProperty();
        }
    }
	


    public List<AbsWarship> GetInTeamWarShip()
    {
        List<AbsWarship> teamList = shipHouseController.WarShipTeam.GetShipList();
        return teamList;
    }
    public void ResetAllShipFightProperty()
    {
        foreach(AbsWarship warship in warshipList)
        {
            warship.ReSetFightProperty();
        }
    }
    /// <summary>
    /// Filters the non-NPC, fight-power-sorted fleet by comparing each ship's nationality byte with
    /// the nation.
    /// </summary>
    public List<AbsWarship> GetShipListByCountry(NationType nation)
    {
        List<AbsWarship> list = new List<AbsWarship>();

        List<AbsWarship> warshipList = GetWarshipList(false);
        foreach (AbsWarship warship in warshipList)
        {
            if(warship.warshipInfo.nationality == (byte)nation)
            {
                list.Add(warship);
            }
        }
        return list;
    }
}
