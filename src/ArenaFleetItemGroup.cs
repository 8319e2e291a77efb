/*
 * Fills a row of fleet slots from either the player's own fleet ids or the last inspected rival's
 * fleet, as isSelfFleet chooses. Own ships come from the warship handler, and their power is
 * computed locally. Rival ships are built fresh from their ids and take the fight power and reform
 * id that the server sent at the same index. The summed power of the filled slots goes into the
 * label.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaFleetItemGroup : MonoBehaviour
{
	public bool isSelfFleet;
	public List<ArenaFleetItem> arenaFleetItemList;
	public ImgNum totalFightPower;
	public UILabel label_fp;
	private List<ushort> fleetIdList;
	public void Init ()
	{
		// A tap on an own slot picks the ship for it.
		foreach (ArenaFleetItem item in arenaFleetItemList)
		{
			if (isSelfFleet) UIEventListener.Get(item.gameObject).onClick = go => go.GetComponent<ArenaFleetItem>().OnClickShipPos();
		}
	}

	public void Refresh ()
	{
		if(isSelfFleet)
		{
			fleetIdList = arenaController.GetSelfWarshipIdList();
		}
		else
		{
			fleetIdList = arenaController.GetEnemyWarshipIdlist();
		}
		int tfp = 0;
		List<int> fightPowerList = arenaController.GetEnemyShipFightPowerList();
		List<int> reformIdList = arenaController.GetEnemyShipReformIdList();


		// Slots past the end of the id list, and ids that give no ship, are cleared with a null
		// item. For example, four slots with ids [5, 9] fill slots 0 and 1 and blank slots 2 and
		// 3.
		for(int i = 0 ; i < arenaFleetItemList.Count; i++)
		{
			GameObject obj = arenaFleetItemList [i].infoObj;
			if(i < fleetIdList.Count)
			{
				AbsWarship ship = null;
				if(isSelfFleet)
				{
					ship = warshipController.GetWarship(fleetIdList[i]);
				}
				else
				{
					
					ship = warshipController.NewWarShip (fleetIdList[i],null,null);
				}
				if(ship != null)
				{
					// A slot without an infoObj is shown by activating the whole slot; otherwise
					// only its info child is activated.
					if(obj == null)
					{
						arenaFleetItemList [i].gameObject.SetActive (true);
					}
					else
					{
						arenaFleetItemList [i].infoObj.SetActive (true);
					}
					// Own power comes from the ship itself, and rival power from the server list
					// matched by position. For example, powers 1200 and 800 in two filled slots
					// give a total of 2000.
					int fightPower = isSelfFleet ? ship.GetFightProperty().fightPower:fightPowerList[i];
					arenaFleetItemList[i].SetFightPower(fightPower);
					arenaFleetItemList[i].SetIndex(i);
					if(!isSelfFleet)
					{
						ship.reformId = reformIdList[i];
					}
					arenaFleetItemList[i].SetItemValue(ship);
					tfp += fightPower;
				}
				else
				{
					arenaFleetItemList[i].SetIndex(i);
					arenaFleetItemList[i].SetItemValue(null);
				}
			}
			else
			{
				arenaFleetItemList[i].SetIndex(i);
				arenaFleetItemList[i].SetItemValue(null);
			}
		}
		// [b] is the label's bold markup.
		label_fp.text = "[b]" + tfp.ToString();
	}
		
	private ArenaController arenaController
	{
		get
		{
			ArenaController arenaController = GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.Arena) as ArenaController;
			return arenaController;
		}
	}
	
	private WarshipController warshipController
	{
		get
		{
			WarshipController warshipController = GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.WARSHIP) as WarshipController;
			return warshipController;
		}
	}
}
