/*
 * Handles dropping one arena fleet slot onto another. When both the dragged object and the drop
 * surface carry ArenaFleetItem, it rewrites the self fleet id list by slot index and then asks the
 * controller to save the fleet. The base release handling runs in every case, after that edit.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaShipItemDragDrop : CommonDragDropItem {

	protected override void OnDragDropRelease (GameObject surface)
	{
		Debug.Log("surface: " + surface);

		if (surface != null)
		{
			ArenaFleetItem orgItem = orgGameObject.GetComponent<ArenaFleetItem>();
			ArenaFleetItem targetItem = surface.GetComponent<ArenaFleetItem>();
			if(orgItem != null && targetItem != null)
			{
				List<ushort> selfWarshipIdList = arenaController.GetSelfWarshipIdList();
				var orgAbwarship = orgItem.GetItemValue() as AbsWarship;
				var targetAbswarship = targetItem.GetItemValue() as AbsWarship;

				if(orgAbwarship != null && targetAbswarship != null)
				{
					// Both slots hold ships, so their ids swap places.
					selfWarshipIdList[orgItem.GetIndex()] = (ushort)targetAbswarship.id;
					selfWarshipIdList[targetItem.GetIndex()] = (ushort)orgAbwarship.id;
					
				}
				else if(orgAbwarship != null && targetAbswarship == null)
				{
					// A ship dropped onto an empty slot: the source slot becomes 0, and the ship
					// goes to the target index, or is appended when that index is at or past the
					// list end. For example, with [5,8], dragging slot 0 onto slot 2 gives
					// [0,8,5].
					selfWarshipIdList[orgItem.GetIndex()] = (ushort)0;
					if(targetItem.GetIndex() >= selfWarshipIdList.Count)
					{
						selfWarshipIdList.Add((ushort)orgAbwarship.id);
					}
					else
					{
						selfWarshipIdList[targetItem.GetIndex()] = (ushort)orgAbwarship.id;
					}
				}
				else if(orgAbwarship == null && targetAbswarship != null)
				{
					// An empty slot dropped onto a ship mirrors the case above: the ship moves to
					// the source index and the target slot becomes 0.
					if(orgItem.GetIndex() >= selfWarshipIdList.Count)
					{
						selfWarshipIdList.Add((ushort)targetAbswarship.id);
					}
					else
					{
						selfWarshipIdList[orgItem.GetIndex()] = (ushort)targetAbswarship.id;
					}
					selfWarshipIdList[targetItem.GetIndex()] = (ushort)0;
				}

				// The save runs even when both slots were empty and the list did not change.
				arenaController.ApplySaveSelfFleet();
			} 
		}
		base.OnDragDropRelease(surface);
	}
	
	ArenaController arenaController
	{
		get {
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
		}
	}
	
	WarshipController warshipController
	{
		get {
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
		}
	}
}
