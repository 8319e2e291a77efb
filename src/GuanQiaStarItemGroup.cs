/*
 * Lists the reward rows for activity id 22 through a pooled list that starts with 10 rows, and
 * shows the player's star total in place of {Star}.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡星星数量物品组
/// </summary>
public class GuanQiaStarItemGroup : AbsActivityItemGroup
{
	
	public UILabel labStar;
	
	private UIItemListPool itemListPool = new UIItemListPool();

	public override void Init()
	{
		itemListPool.Init(Config.ActivityRewardItem, 10, grid.gameObject);
	}
	
	public override void Refresh()
	{
		// A null list leaves the pooled rows as they were.
		List<ActivityRewardData> dataList = activityController.GetActivityRewardData((ushort)22);
		if(dataList!=null)
			itemListPool.Refresh(dataList, "SetItemValue");
		labStar.text = Config.ConfigString[2017].Replace("{Star}", activityController.selfStars.ToString());
	}
	
	public override ActivityType GetActivityType()
	{
		return ActivityType.GUANKA_STAR;
	}
}
