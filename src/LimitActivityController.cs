using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client-side state of the limited-time events; LimitActivityAction fills it from the server's
/// replies and the limited-event screens read it.
/// </summary>
public class LimitActivityController : IHandler
{
    /// <summary>
    /// Purchase lottery tiers; curGradeMoney names the tier the screen shows.
    /// </summary>
    public class PurchaseLotteryManager
    {
        public List<PurchaseLotteryGrade> gradeList = new List<PurchaseLotteryGrade>();
        public int curGradeMoney;

        public PurchaseLotteryGrade GetGrade(int money)
        {
            return gradeList.Find(g => g.money == money);
        }

        public PurchaseLotteryGrade GetCurGrade()
        {
            return GetGrade(curGradeMoney);
        }
    }

    public class RechargeRebateData
    {
        public byte percent;
        public int maxDiamond;
        public int curRebateDiam;
    }

    private bool isInitFinish = false;
    private List<LimitActivityData> limitActivityList = new List<LimitActivityData>();
    private List<int> giftIdList = new List<int>();

    public ActivityType currentLimitActivityType = ActivityType.NULL;
    public LimitShopManager limitShopManager = new LimitShopManager();
    public PurchaseLotteryManager purchaseLotteryManager = new PurchaseLotteryManager();
    public LimitVipDateGiftManager limitVipDateGiftManager = new LimitVipDateGiftManager();
    public Dictionary<ActivityType, int> discountDic = new Dictionary<ActivityType, int>();
    public ScoreShop scoreShop = new ScoreShop();
    public RechargeRebateData rechargeRebateData = new RechargeRebateData();
    public List<LimitBuyData> limitBuyDataList = new List<LimitBuyData>();
    public TiroData tiroData;
    public bool isLimitActivityRedPoint;
    public bool isTiroRedPoint;
    private MyTime nextLimitBuyTime;

    public HandlerType GetHanderType()
    {
        return HandlerType.LIMIT_ACTIVITY;
    }

    public void Init(Player oPlayer)
    {
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public void ApplyLimitActivityList()
    {
        LimitActivityAction.GetInstance().ApplyLimitActivityList();
    }

    /// <summary>
    /// Replaces the whole list; the old entries' countdowns leave TimeManager with them.
    /// </summary>
    public void OnApplyLimitActivityList(List<LimitActivityData> list, List<int> giftIDList)
    {
        TimeManager tm = TimeManager.GetInstance();
        if (tm != null)
        {
            foreach (LimitActivityData data in limitActivityList)
            {
                if (data.leftTime != null)
                {
                    tm.RemoveTime(data.leftTime);
                }
            }
        }
        limitActivityList.Clear();
        limitActivityList.AddRange(list);
        giftIdList.Clear();
        giftIdList.AddRange(giftIDList);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyClaimActivityReward(ushort activityId)
    {
        LimitActivityData data = limitActivityList.Find(d => d.activityId == activityId);
        if (data != null)
        {
            data.claimed = 1;
            TipManager.GetInstance().ShowAddItem(data.GetRewardList());
        }
        MusicManager.instance.Play(AudioConfig.UI_Award_BT);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// First entry of each event type, in the order the server listed them.
    /// </summary>
    public List<LimitActivityData> GetLimitActivityTypeList()
    {
        List<LimitActivityData> list = new List<LimitActivityData>();
        foreach (LimitActivityData data in limitActivityList)
        {
            if (!list.Exists(d => d.activityType == data.activityType))
            {
                list.Add(data);
            }
        }
        return list;
    }

    public LimitActivityData GetLimitActivityData(byte activityType)
    {
        return limitActivityList.Find(d => d.activityType == activityType);
    }

    public List<LimitActivityData> GetActivityDataByTypeId(byte activityType)
    {
        return limitActivityList.FindAll(d => d.activityType == activityType);
    }

    /// <summary>
    /// Days recharged so far in the current event, as the server counts them in finishNum.
    /// </summary>
    public int rechargeDay
    {
        get
        {
            LimitActivityData data = GetLimitActivityData((byte)currentLimitActivityType);
            return data != null ? data.finishNum : 0;
        }
    }

    /// <summary>
    /// Price rate in 1/10000; 10000 (full price) when the server sent none for the type.
    /// </summary>
    public int GetDisCount(ActivityType type)
    {
        int discount;
        return discountDic.TryGetValue(type, out discount) ? discount : 10000;
    }

    public ScoreShopGoods GetScoreShopGoods(ushort id)
    {
        return scoreShop.goodsList.Find(g => g.rewardData != null && g.rewardData.rewardId == id);
    }

    /// <summary>
    /// Counts down to the next limited buy and asks for its goods when it starts.
    /// </summary>
    public void SetApplyNextLimitBuyStartTime(int startTime)
    {
        TimeManager tm = TimeManager.GetInstance();
        if (tm == null)
        {
            return;
        }
        if (nextLimitBuyTime != null)
        {
            tm.RemoveTime(nextLimitBuyTime);
        }
        nextLimitBuyTime = tm.AddTime(startTime);
        nextLimitBuyTime.onFinish = LimitActivityAction.GetInstance().ApplyLimitBuyData;
    }
}
