/*
 * Lists the reward rows for activity id 21 through a pooled item list that starts with 10 rows.
 * While the guide button list has a second slot that is still empty, the first row's claim button
 * is stored there for the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 提升等级奖励项组
/// </summary>
public class LevelUpRewardItemGroup : AbsActivityItemGroup
{
	
	private UIItemListPool itemListPool = new UIItemListPool();
	
	public override void Init()
	{
		itemListPool.Init(Config.ActivityRewardItem, 10, grid.gameObject);
	}
	
	public override void Refresh()
	{
		// A null list leaves the pooled rows as they were.
		List<ActivityRewardData> dataList = activityController.GetActivityRewardData((ushort)21);
		if(dataList!=null)
			itemListPool.Refresh(dataList, "SetItemValue");
		if(ActivityPanel.GetInstance().GuideBtn_list.Count>1) //新手引导的领取奖励按钮
		{
			if(ActivityPanel.GetInstance().GuideBtn_list[1]==null)
				ActivityPanel.GetInstance().GuideBtn_list[1] = itemListPool.GetItemList()[0].GetComponent<ActivityRewardItem>().claimBtn;		
		}
	}
	
	public override ActivityType GetActivityType()
	{
		return ActivityType.PLAYER_LEVEL;
	}
}
