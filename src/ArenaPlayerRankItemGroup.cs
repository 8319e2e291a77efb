/*
 * Rebuilds the arena ranking list. Init loads the row prefab and must run before Refresh. Each
 * Refresh clears the grid, adds one ArenaPlayerRankItem per entry of the controller's ranking list
 * in list order, and then repositions the grid once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaPlayerRankItemGroup : MonoBehaviour {
	public UIGrid grid;
	GameObject itemPrefab;

	public void Init()
	{
		itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ArenaPlayerRankItem) as GameObject;
	}

	public void Refresh()
	{
		BasePanel.DelAllItem(grid);

		List<ArenaPlayerInfo> playerRankingList = arenaController.GetArenaPlayerRankingList();
		for(int i=0;i<playerRankingList.Count;i++)
		{
			GameObject item = NGUITools.AddChild(grid.gameObject, itemPrefab);
			ArenaPlayerRankItem rankItem = item.GetComponent<ArenaPlayerRankItem>();
			rankItem.SetItemValue(playerRankingList[i]);
		}
		grid.Reposition();
	}
	
	ArenaController arenaController
	{
		get {
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
		}
	}
}
