/*
 * Maps the latest search result onto the fixed rival rows by position: rows with an entry are
 * shown and filled, and extra rows are hidden. For example, five rows and three rivals show rows 0
 * to 2 and hide rows 3 and 4.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaPlayerItemGroup : MonoBehaviour
{
	public List<ArenaPlayerItem> arenaPlayerItemList;
	public void Init ()
	{
		
	}
	
	public void Refresh ()
	{
		List<ArenaPlayerInfo> arenaPlayerList = arenaController.GetArenaPlayerList();
			for(int i = 0; i < arenaPlayerItemList.Count; i++)
			{
				if(i < arenaPlayerList.Count)
				{
					arenaPlayerItemList[i].gameObject.SetActive(true);
					ArenaPlayerInfo playerInfo = arenaPlayerList[i];
					// A null entry keeps its row visible with its previous contents.
					if(playerInfo != null)
					{
						arenaPlayerItemList[i].SetItemValue(playerInfo);
					}
				}
				else
				{
					arenaPlayerItemList[i].gameObject.SetActive(false);
				}
			}
	}
	
	private ArenaController arenaController
	{
		get
		{
			ArenaController arenaController = GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.Arena) as ArenaController;
			return arenaController;
		}
	}
}
