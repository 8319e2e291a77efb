/*
 * Holds the state that arrives through the On callbacks: fund data keyed by activity type, the
 * month and week card counters, and the two goods cards. It refreshes the current panel after
 * every update so open screens redraw. Init only marks the handler finished, so IsEnd is true as
 * soon as Init has run; all data comes later through the callbacks.
 */
using System.Collections.Generic;

/// <summary>
/// Funds, the month and week cards and the goods cards, as FundAction receives them.
/// </summary>
public class FundController : IHandler
{
    private bool isInitFinish = false;
    private Dictionary<ActivityType, FundData> fundDic = new Dictionary<ActivityType, FundData>();

    // Diamond month card (recharge entry 6) and week card (entry 100).
    public short yueKaDay;
    public bool isGetYueKaToday;
    public int YueKaMoney;
    public short weeklyDay;
    public bool isGetWeeklyToday;

    public GoodsCardData MoneyGoodsCardData = new GoodsCardData();
    public GoodsCardData WeekGoodsCardData = new GoodsCardData();

    public HandlerType GetHanderType()
    {
        return HandlerType.Fund;
    }

    public void Init(Player oPlayer)
    {
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public FundData GetFundData(ActivityType type)
    {
        FundData data;
        fundDic.TryGetValue(type, out data);
        return data;
    }

    public void OnApplyFundData(FundData data)
    {
        // A later FundData of the same activity type replaces the earlier one. The key is the
        // data's own activityType cast to ActivityType.
        fundDic[(ActivityType)data.activityType] = data;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyFundLevelClaimed(ActivityType type, short groupId)
    {
        // Marks the matching reward group claimed and shows its rewards. An unknown type or group
        // id only refreshes the panel.
        FundData data = GetFundData(type);
        if (data != null)
        {
            RewardDataGroup group = data.rewardDataGroupList.Find(g => g.id == groupId);
            if (group != null)
            {
                group.isGet = true;
                group.IsCanClaim = false;
                TipManager.GetInstance().ShowAddItem(group.rewardList);
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyYueKa(byte rechargeType, short day, bool gotToday, int money)
    {
        // Only recharge type 100 updates the week card; any other value goes to the month card
        // fields, including its money.
        if (rechargeType == 100)
        {
            weeklyDay = day;
            isGetWeeklyToday = gotToday;
        }
        else
        {
            yueKaDay = day;
            isGetYueKaToday = gotToday;
            YueKaMoney = money;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyGoodsCard(ActivityType type, GoodsCardData data)
    {
        if (type == ActivityType.WEEK_ITEM_CARD)
        {
            WeekGoodsCardData = data;
        }
        else
        {
            MoneyGoodsCardData = data;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
