/*
 * Fills each AwardMedalsItem assigned in the inspector from the award pool, then re-lays out the
 * inherited grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwardMedalsItemGroup : AbsActivityItemGroup
{
	
	/// <summary>
	/// 功勋物品列表
	/// </summary>
	public List<AwardMedalsItem> awardMedalsItemList;
	
	public override void Init()
	{
		
	}
	
	public override void Refresh()
	{
		for (int i = 0; i < awardMedalsItemList.Count ; i++)
		{
			// The item at index i gets the entry with id i+1; e.g. the third item shows entry 3.
			awardMedalsItemList[i].SetItemValue(AwardMedalsPool.GetAwardMedalsInfo((ushort)(i+1)));
		}
		grid.Reposition ();
	}
	
	public override ActivityType GetActivityType()
	{
		return ActivityType.CLAIM_PRESTIGE;
	}
}
