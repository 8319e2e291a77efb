/*
 * Lists the warships the player can still add to the arena fleet. Init loads the prefab and must
 * come first. Refresh clears the grid, adds an ArenaShipItem for each warship from the warship
 * controller whose id is not in the self fleet id list, and then repositions the grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaShipItemGroup : MonoBehaviour {
	public UIGrid grid;
	GameObject itemPrefab;

	public void Init()
	{
		itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ArenaShipItem) as GameObject;
	}

	public void Refresh()
	{
		BasePanel.DelAllItem(grid);
		
		List<AbsWarship> warshipList = warshipController.GetWarshipList(false);
		List<ushort> selfWarshipIdList = arenaController.GetSelfWarshipIdList();
		for(int i=0;i<warshipList.Count;i++)
		{
			bool isInFleet = false;
			// Each ship does a linear scan of the fleet list. The 0 entries that the drag-and-drop
			// code writes for empty slots can only match a ship whose id is 0.
			foreach(ushort id in selfWarshipIdList)
			{
				if(id == warshipList[i].id)
				{
					isInFleet = true;
					break;
				}
			}
			if(isInFleet)
			{
				continue;
			}

			GameObject item = NGUITools.AddChild(grid.gameObject, itemPrefab);
			ArenaShipItem shipItem = item.GetComponent<ArenaShipItem>();
			shipItem.SetItemValue(warshipList[i]);
		}
		grid.Reposition();
	}
	
	WarshipController warshipController
	{
		get {
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
		}
	}
	
	ArenaController arenaController
	{
		get {
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
		}
	}
}
