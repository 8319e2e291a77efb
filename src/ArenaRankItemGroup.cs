/*
 * Content group for the arena rank activity. Init prepares the pool of reward rows. Refresh fills
 * the pool with the controller's reward data for type 24, keeping the old rows when that is null,
 * and writes the player's own rank into the label.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaRankItemGroup : AbsActivityItemGroup
{
    public UILabel labRank;

    UIItemListPool itemListPool = new UIItemListPool();


    public override void Init()
    {
        itemListPool.Init(Config.ActivityRewardItem, 10, grid.gameObject);
    }

    public override void Refresh()
    {
        List<ActivityRewardData> list = activityController.GetActivityRewardData(24);
        if (list != null)
        {
            itemListPool.Refresh(list, "SetItemValue", string.Empty);
        }
        labRank.text = Config.ConfigString[2018].Replace("{Rank}", activityController.selfArenaRank.ToString());
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.ARENA_RANK;
    }

}
