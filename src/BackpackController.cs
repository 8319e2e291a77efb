/*
 * Keeps the player's backpack as one flat list of item records and answers queries over it for the
 * panel and the grid cells. Init calls BackpackAction.ApplyBackpack unless the game runs as a
 * demo, then sets the flag that IsEnd reports. AddItem, RemoveItem and Sell change counts in
 * DataList, and GetData, GetItemList and GetBackpackDataListByPropType read it. The panel and the
 * cells share CurData as the current selection and CurWindows as the tab last shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//背包物品控制器
public class BackpackController: IHandler
{
	public BackpackData CurData;		//当前选择物品
	/// <summary>
	/// AddItem adds to the count of an existing entry whose info has the same id, so it never
	/// appends a second entry for that id.
	/// </summary>
	public List<BackpackData> DataList = new List<BackpackData>();
	/// <summary>
	/// Tab last shown by the panel; BackpackPanel.Refresh opens this tab again.
	/// </summary>
	public BackPackDataType CurWindows = BackPackDataType.Item;

	public List<RewardData> NewPlayer_Package = new List<RewardData>(); //新手礼包

	public BackpackController(Player tplayer)
	{
		player = tplayer;
	}
	
	private WarshipController warship
	{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
		}
	}
	
	Player player;
	bool InitFinish = false;
	
	public HandlerType GetHanderType()
	{
		return HandlerType.Backpack;
	}
	
	public void Init(Player oPlayer)
	{
		player = oPlayer;
		// In demo mode no backpack request is made, so DataList keeps whatever it already holds.
		if(GameManager.GetInstance().IsDemo == false)
		{
			BackpackAction.GetInstance().ApplyBackpack();
		}

		
		InitFinish = true;
	}

	public bool IsEnd()
	{
		return InitFinish;
	}
	
	/// <summary>
	/// Filters by the client tab type from each item's info, then sorts with
	/// BackpackData.CompareTo: higher quality first, and within the same quality lower effect
	/// first.
	/// </summary>
	public List<BackpackData> GetItemList(BackPackDataType type)
	{
		List<BackpackData> list = new List<BackpackData>();
		for (int i  = 0; i < DataList.Count; ++i)
		{
			BackpackData data = DataList[i];
			if (data.GetInfo().clientTypeId == type)
			{
				list.Add(data);
			}
		}
		list.Sort();
		return list;
	}
	
	/// <summary>
	/// Adds to an existing entry and returns it, or creates a record through the factory, appends
	/// it and returns it. With isShowTip, a record holding only the added amount goes on the tip
	/// manager's currency list: adding 3 to a stack of 5 leaves the stack at 8 and shows 3.
	/// </summary>
	public BackpackData AddItem(int id, int num, bool isShowTip = true)
	{
		for (int i  = 0; i < DataList.Count; ++i)
		{
			BackpackData data = DataList[i];
			if (data.GetInfo().id == id)
			{
				data.num += num;
				BackpackData curData = BackpackDataFactory.CreatProp(id);
				curData.id = id;
				curData.num = num;
				if(isShowTip)
				{
					TipManager.GetInstance().GetCurrencyList().Add(curData);
				}
				return data;
			}
		}

		BackpackData temp = BackpackDataFactory.CreatProp(id);
		temp.id = id;
		temp.num = num;
		DataList.Add(temp);
		if(isShowTip)
		{
			TipManager.GetInstance().GetCurrencyList().Add(temp);
		}
		return temp;
	}
	
	public void RemoveItem(int id, int num)
	{
		

		BackpackData data = null;
		for (int i  = 0; i < DataList.Count; ++i)
		{

			// The loop runs to the end of the list, so it keeps the last entry whose info id
			// matches.
			if (DataList[i].GetInfo().id == id)
			{
				data = DataList[i];
			}
		}

		if (null != data)
		{
			data.num -= num;
			// Going below zero also removes the entry: removing 5 from 3 leaves -2 and drops it.
			// An unknown id does nothing.
			if (data.num <= 0)
			{
				DataList.Remove(data);
			}
		}
	}
	
	//获取道具数据
	public BackpackData GetData(int id)
	{
		// Matches on the record's own id field, not on its info.
		for (int i  = 0; i < DataList.Count; ++i)
		{
			if (DataList[i].id == id)
			{
				return DataList[i];
			}
		}
		return null;
	}
	
	//使用道具（id，道具id；num：使用的次数）
	public void UseData(int id,int num = 1)
	{
		// Runs the effect num times: delayed props call AddToProp and instant ones call BeUse.
		// Other kinds and unknown ids do nothing, and this method does not change num.
		BackpackData data = GetData(id);
		if(null != data)
		{
			for(;num>0;num--)
			{
				if(data is AbsPropDelay)
				{
					((AbsPropDelay)data).AddToProp();
				}
				else if(data is AbsPropInstant)
				{
					((AbsPropInstant)data).BeUse();
				}
			}
		}
	}
	
	public void Sell(int id, int num)
	{
		BackpackData data = GetData(id);
		if(null != data)
		{
			// Only a stack larger than num keeps its entry. Selling the whole stack or more
			// removes the entry and sets CurData to null.
			if(data.num > num)
			{
				data.num -= num;
			}
			else
			{
				DataList.Remove(data);
				CurData = null;
			}
		}
	}
	
	public bool IsHaveItem(int id, int num)
	{
		BackpackData data = GetData(id);
		// True only when the entry exists and holds at least num; even num of zero needs the entry
		// to exist.
		if (data != null && data.num >= num)
		{
			return true;
		}
		return false;
	}
	
	//判断船长是否能使用经验书
	public bool IsCaptainCanUseExpBook(Officer captain)
	{
		//船长满级
		if(captain.IsMaxLevel)
		{
			return false;
		}
		//人物经验超过10级
		if (CurData.GetInfo().effect + captain.currentExp >= captain.nextExp)
		{
			// Refuses only when one book's effect would reach nextExp and the captain is at least
			// 10 levels above the player. With the player at level 20, a captain at level 30 whose
			// next book crosses nextExp gets false.
			if (captain.level >= GameManager.GetInstance().GetPlayer().level + 10)
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Matches on the record's own prop type. Only speed-up cards are sorted, in the same
	/// quality-then-effect order as GetItemList.
	/// </summary>
	public List<BackpackData> GetBackpackDataListByPropType(PropType propType)
	{
		List<BackpackData> backpackList = new List<BackpackData>();
		for(int i = 0;i < DataList.Count;i++)
		{
			BackpackData bData = DataList[i];
			if(bData.GetPropType() == propType)
			{
				backpackList.Add(bData);
			}
		}
		if(propType == PropType.SPEED_UP_CARD)
		{
			backpackList.Sort();
		} 
		return backpackList;
	}
}
