/*
 * Holds one arena reward tier read from configuration. SetData parses its awardItems string into
 * RewardData entries that ArenaRewardItem displays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArenaRewardInfo {
	public int id;
	public int rankDownLimit;
	public int rankUpLimit;
	public string awardItems;
	public string laoWang;
	public List<RewardData> rewardList = new List<RewardData>();
	
	public void SetData()
	{
		// awardItems is a list of id$count pairs separated by ';'. For example, "3$500;2001$1"
		// yields a currency with id 3 and count 500 and an item with id 2001 and count 1. Every
		// piece must hold both numbers or int.Parse throws. Results are appended to rewardList
		// without clearing it.
		char[] sep1 = { ';' };
		string[] rewardItems = awardItems.Split(sep1);
		for (var i = 0; i < rewardItems.Length; i++) 
		{
			char[] sep2 = { '$' };
			var rewardItem = rewardItems[i].Split(sep2);
			int rewardId = int.Parse(rewardItem[0]);
			int rewardCount = int.Parse(rewardItem[1]);
			// Ids up to 100 are treated as currencies and larger ones as items. Both kinds are
			// narrowed to ushort.
			if(rewardId <=100)
			{
				RewardData item = new RewardData();
				item.rewardType = (int)RewardType.CURRENCY;
				item.rewardId = (ushort)rewardId;
				item.rewardCount = rewardCount;
				rewardList.Add(item);
			}
			else
			{
				RewardData item = new RewardData();
				item.rewardType = (int)RewardType.ITEM;
				item.rewardId = (ushort)rewardId;
				item.rewardCount = rewardCount;
				rewardList.Add(item);
			}
		}
	}
}
