/*
 * Keeps what the client knows about the regular events and answers the panels' questions about it.
 * An Apply method sends a request through the ActivityAction singleton and returns without
 * waiting. The reply later arrives at the matching On method, which replaces the stored list or
 * flags and redraws whatever panel is current. Init has to run first, because it creates the three
 * timers through TimeManager. IsEnd reports only whether Init has run. IsNewClaimByType combines
 * the per-event state into one answer for each event type, and the panels use it to mark events
 * that have something to claim.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client-side state of the regular events: each Apply* sends a request through ActivityAction and
/// the matching On* stores the reply and redraws the current panel.
/// </summary>
public class ActivityController : IHandler
{
    /// <summary>
    /// ShowActivityPanel treats Activity as Open, so curActivityPanelType is never left at Activity
    /// by that method.
    /// </summary>
    public enum ActivityPanelType
    {
        Activity,
        Open,
        GrowUp,
        ZCG
    }

    // The paid card and fund events are listed on the ZCG page, not on the common one.
    private static readonly ActivityType[] zcgTypes = {
        ActivityType.MONTH_CARD, ActivityType.GROWTH_FUND, ActivityType.MONTH_ITEM_CARD,
        ActivityType.WEEK_ITEM_CARD, ActivityType.Diamond_Weekly_Cared };

    /// <summary>
    /// Set by Init and reported by IsEnd.
    /// </summary>
    private bool isInitFinish = false;

    /// <summary>
    /// When this is GrowUp, ApplyAllActivityInfo also requests the grow-up lists.
    /// </summary>
    public ActivityPanelType curActivityPanelType = ActivityPanelType.Open;

    private List<ActivityInfo> activityInfoList = new List<ActivityInfo>();
    /// <summary>
    /// Holds ActivityType values narrowed to bytes, as the server sends them.
    /// </summary>
    private List<byte> openActivityList = new List<byte>();
    private List<byte> openGrowUpActivityList = new List<byte>();
    private List<SevenDayRewardData> sevenDayRewardList = new List<SevenDayRewardData>();
    private List<RegressionRewardDataInfo> regressionRewardList = new List<RegressionRewardDataInfo>();
    /// <summary>
    /// Keyed by ActivityType cast to ushort. A key appears once a list arrives or
    /// GetActivityRewardData is called for that type.
    /// </summary>
    private Dictionary<ushort, List<ActivityRewardData>> activityRewardDic = new Dictionary<ushort, List<ActivityRewardData>>();
    private Dictionary<ushort, List<RewardData>> boxRewardTable = new Dictionary<ushort, List<RewardData>>();
    /// <summary>
    /// A type stays in this list until SetRewardData reloads that type's reward list.
    /// </summary>
    private List<byte> newRewardTypes = new List<byte>();

    public byte isRefressionPlayer;
    public int selfStars;
    public int selfArenaRank;
    public bool isCanRewardMedal;
    public VipExpData vipExpData;

    // Energy drink window, from the server in hours and minutes of the day.
    private int drinkBegin;
    private int drinkEnd;
    public bool isChickGetDrink;
    public int claimEnergyValue = 50;

    // Slot machine state from the last reply.
    private byte slotsDone;
    private int slotsGold;
    private ushort slotsGridId;
    private ushort[] slotsRewardIds = new ushort[3];

    // Turntable (fruit machine).
    public int Turn_Id;
    public Dictionary<byte, RewardData> TurnReward_Dic = new Dictionary<byte, RewardData>();
    public int Turn_SuperReward;
    public MyTimeByDouble Turn_Time;
    public byte Turn_FreeCount;
    /// <summary>
    /// Starts closed, so the fruit machine shows no free spin until something sets this to false.
    /// </summary>
    public bool isTurnTableClosed = true;
    public byte Turn_Pos;
    public RewardData Turn_Reward;
    public List<RewardData> Ten_Reward = new List<RewardData>();
    public bool IsPlayTurn;
    public SailorData Reward_Sailor;

    public RurchaseFrishData rurchaseFristData;

    // Month check-in.
    public byte MonthId;
    public byte MonthCheckCount;
    public bool IsMonthChecked;
    public bool isHaveMonthData;

    // Online-time reward: countdown to the next one and how many are taken.
    public MyTimeByDouble onlineReward;
    public int alreadyGetTheNumber;

    public CaptainRecordData captainRecordData = new CaptainRecordData();
    public MyTimeByDouble captainRefreshTime;

    public HandlerType GetHanderType()
    {
        return HandlerType.ACTIVITY;
    }

    public void Init(Player oPlayer)
    {
        // All three timers are replaced on every Init, so references taken before Init no longer
        // track these timers.
        Turn_Time = NewTimer();
        onlineReward = NewTimer();
        captainRefreshTime = NewTimer();
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    private static MyTimeByDouble NewTimer()
    {
        TimeManager tm = TimeManager.GetInstance();
        // Without a TimeManager the timer is a plain MyTimeByDouble that TimeManager does not
        // hold.
        return tm != null ? tm.AddTimeByDouble(0) : new MyTimeByDouble();
    }

    private static void RefreshPanel()
    {
        // Every On method ends here, so any reply redraws the current panel, even when that panel
        // does not show the event.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    // ---------- event lists ----------

    public void ApplyAllActivityInfo()
    {
        // The requests go out together. Their replies can come back in any order, and each one
        // redraws the panel on its own.
        ActivityAction action = ActivityAction.GetInstance();
        action.ApplyOpenActivityList();
        action.ApplyActivityList();
        action.ApplyDrinkingTime();
        action.ApplyCanAwardMedal();
        // On the grow-up page the open list is requested twice, once here and once in
        // ApplyGrowUpActivityInfo.
        if (curActivityPanelType == ActivityPanelType.GrowUp)
        {
            ApplyGrowUpActivityInfo();
        }
    }

    public void ApplyGrowUpActivityInfo()
    {
        ActivityAction action = ActivityAction.GetInstance();
        action.ApplyOpenActivityList();
        action.ApplyPlayerLvUpReward();
        action.ApplyGuanKaStarReward();
        action.ApplyArenaRankReward();
        action.ApplyBuildLvUpReward();
    }

    public void OnApplyActivityList(List<ActivityInfo> infos)
    {
        // The contents are copied in rather than the list kept, so callers can keep their own
        // list. Sort uses ActivityInfo's own comparison, so ActivityInfo must be comparable or
        // Sort throws.
        activityInfoList.Clear();
        activityInfoList.AddRange(infos);
        activityInfoList.Sort();
        RefreshPanel();
    }

    public void OnApplyOpenActivityList(List<byte> list)
    {
        openActivityList.Clear();
        openActivityList.AddRange(list);
        RefreshPanel();
    }

    public void OnApplyOpenGrowUpActivityList(List<byte> list)
    {
        openGrowUpActivityList.Clear();
        openGrowUpActivityList.AddRange(list);
        RefreshPanel();
    }

    public List<byte> GetOpenActivityList()
    {
        return openActivityList;
    }

    public List<byte> GetOpenGrowUpActivityList()
    {
        return openGrowUpActivityList;
    }

    public List<byte> GetShowOpenActivityList()
    {
        // Together with the ZCG filter below, this splits the open list in two. For example,
        // MONTH_CARD and OPEN_BOXES give OPEN_BOXES here and MONTH_CARD on the ZCG page. Each call
        // builds a new list.
        return openActivityList.FindAll(t => Array.IndexOf(zcgTypes, (ActivityType)t) < 0);
    }

    public List<byte> GetShowOpenZCGActivityList()
    {
        return openActivityList.FindAll(t => Array.IndexOf(zcgTypes, (ActivityType)t) >= 0);
    }

    public bool IsOpenActivity(ActivityType type)
    {
        // An event counts as open when either the common list or the grow-up list names it.
        return openActivityList.Contains((byte)type) || openGrowUpActivityList.Contains((byte)type);
    }

    /// <summary>
    /// The server names an event with a new reward; it stays marked until its list is reloaded.
    /// </summary>
    public void OnApplyNewReward(byte type)
    {
        // Repeated notices for one type are kept only once.
        if (!newRewardTypes.Contains(type))
        {
            newRewardTypes.Add(type);
        }
        RefreshPanel();
    }

    public bool IsNewClaimByType(ActivityType type)
    {
        // These events answer from their own state. All other types fall through to the reward
        // lists.
        switch (type)
        {
            case ActivityType.CLAIM_ENERGY:
                return isCanClaimEnergy;
            case ActivityType.CLAIM_PRESTIGE:
                return isCanRewardMedal;
            case ActivityType.MONTH_CHECK:
                return isHaveMonthData && !IsMonthChecked;
            case ActivityType.SEVEN_DAY:
                return sevenDayRewardList.Exists(d => d.gotReward == 1);
            case ActivityType.Regression_SEVEN_DAY:
                return regressionRewardList.Exists(d => d.gotReward == 1);
            case ActivityType.FRUIT_MACHINE:
                return !isTurnTableClosed && Turn_FreeCount > 0;
            case ActivityType.PURCHASE_FRIST:
                return rurchaseFristData != null && rurchaseFristData.isGet && !rurchaseFristData.isFinish;
        }
        List<ActivityRewardData> list;
        // TryGetValue leaves the dictionary unchanged, unlike GetActivityRewardData, which adds an
        // empty list on a miss.
        if (activityRewardDic.TryGetValue((ushort)type, out list) && list.Exists(d => d.IsNewClaim))
        {
            return true;
        }
        return newRewardTypes.Contains((byte)type);
    }

    public IEnumerator ShowActivityPanel(ActivityPanelType panelType, ActivityType activityType)
    {
        // GrowUp opens the grow-up panel, and every other type opens the common one. The view type
        // is set only after the panel has been shown. Nothing is set when no ActivityPanel
        // instance exists.
        curActivityPanelType = panelType == ActivityPanelType.Activity ? ActivityPanelType.Open : panelType;
        string panelName = curActivityPanelType == ActivityPanelType.GrowUp ? Config.ActivityGrowUpPanel : Config.ActivityPanel;
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(panelName, false, false));
        ActivityPanel panel = ActivityPanel.GetInstance();
        if (panel != null)
        {
            panel.SetViewActivityType(activityType);
            panel.Refresh();
        }
    }

    public IEnumerator ShowHonours()
    {
        // The request goes out before the panel opens. A reply that arrives later redraws the
        // panel through RefreshPanel.
        ActivityAction.GetInstance().ApplyCanAwardMedal();
        yield return ShowActivityPanel(ActivityPanelType.Open, ActivityType.CLAIM_PRESTIGE);
    }

    public IEnumerator ShowDrink()
    {
        ActivityAction.GetInstance().ApplyDrinkingTime();
        yield return ShowActivityPanel(ActivityPanelType.Open, ActivityType.CLAIM_ENERGY);
    }

    public IEnumerator ShowOpenBox()
    {
        yield return ShowActivityPanel(ActivityPanelType.Open, ActivityType.OPEN_BOXES);
    }

    // ---------- seven days and regression ----------

    public void ApplySevenDayRewardList()
    {
        ActivityAction.GetInstance().ApplySevenDayRewardList();
    }

    public void OnApplySevenDayRewardList(List<SevenDayRewardData> list)
    {
        // The reply's list is kept as it is, replacing the previous one.
        sevenDayRewardList = list;
        RefreshPanel();
    }

    public void getApplyRegressionRewardList(List<RegressionRewardDataInfo> list)
    {
        regressionRewardList = list;
        RefreshPanel();
    }

    // ---------- energy drink ----------

    public void OnApplyDrinkingTime(byte beginHours, byte beginMinutes, byte endHours, byte endMinutes)
    {
        // For example, 12:00 to 14:00 gives 720 and 840. Each new window clears isChickGetDrink,
        // so the drink can be claimed again.
        drinkBegin = beginHours * 60 + beginMinutes;
        drinkEnd = endHours * 60 + endMinutes;
        isChickGetDrink = false;
        RefreshPanel();
    }

    /// <summary>
    /// True while the local time of day is inside the window the server sent and the drink of
    /// this window was not asked for yet.
    /// </summary>
    public bool isCanClaimEnergy
    {
        get
        {
            int now = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
            // The end is exclusive, so at 14:00 the window is closed. A window with its end at or
            // before its begin never opens, for example 22:00 to 02:00. Before any reply both
            // values are 0, so the result is false.
            return drinkEnd > drinkBegin && now >= drinkBegin && now < drinkEnd && !isChickGetDrink;
        }
    }

    public void ApplyDrinking()
    {
        ActivityAction.GetInstance().ApplyDrinking();
        RefreshPanel();
    }

    // ---------- boxes and medals ----------

    public void ApplyOpenBox(bool openAll, BoxData boxData)
    {
        // For open all, the count is the smaller of boxes and keys, capped at 255 to fit the byte.
        // For example, 300 boxes and 400 keys send 255. Otherwise one box is opened.
        int count = openAll ? Math.Min(boxData.boxCount, boxData.keyCount) : 1;
        ActivityAction.GetInstance().ApplyOpenBox((byte)Math.Min(count, byte.MaxValue), boxData.boxType);
    }

    public void OnApplyOpenBox(Dictionary<ushort, List<RewardData>> rewardDic)
    {
        // The table is replaced, and the panel is told about the opened box before the general
        // redraw.
        boxRewardTable = rewardDic;
        if (ActivityPanel.GetInstance() != null)
        {
            ActivityPanel.GetInstance().OnApplyOpenBox();
        }
        RefreshPanel();
    }

    public Dictionary<ushort, List<RewardData>> GetBoxRewardTable()
    {
        return boxRewardTable;
    }

    public void OnApplyCanAwardMedal(bool hasReward)
    {
        isCanRewardMedal = hasReward;
        RefreshPanel();
    }

    public void ApplyAwardMedal(byte awardMedalId)
    {
        // The flag is cleared before the request, so the claim mark disappears at once.
        isCanRewardMedal = false;
        ActivityAction.GetInstance().ApplyAwardMedal(awardMedalId);
        RefreshPanel();
    }

    // ---------- slot machine ----------

    public void ApplySlotsInfo()
    {
        ActivityAction.GetInstance().ApplySlotsInfo();
    }

    public void OnApplySlotsInfo(byte doneData, int gold, ushort rewardID1, ushort rewardID2, ushort rewardID3)
    {
        slotsDone = doneData;
        slotsGold = gold;
        // A new array is made on each reply, so an array taken from an earlier reply keeps the old
        // ids.
        slotsRewardIds = new ushort[] { rewardID1, rewardID2, rewardID3 };
        RefreshPanel();
    }

    public void OnApplyBingo(ushort gridId, byte doneData, int gold, ushort rewardID1, ushort rewardID2, ushort rewardID3)
    {
        // A bingo reply also records the grid, then stores the same slot state as an info reply.
        slotsGridId = gridId;
        OnApplySlotsInfo(doneData, gold, rewardID1, rewardID2, rewardID3);
    }

    // ---------- turntable ----------

    /// <summary>
    /// Spins the wheel to Turn_Pos; the sailor tip is held back while it turns.
    /// </summary>
    public void StartTurn()
    {
        TurntableItemGroup group = TurntableItemGroup.GetInstance();
        if (group != null)
        {
            // While the wheel turns, Reward_Sailor is cleared and IsPlayTurn is set. With a wheel
            // group present, this method does not show the reward.
            Reward_Sailor = null;
            IsPlayTurn = true;
            group.StartTurn(Turn_Pos);
        }
        else
        {
            // Without the wheel group there is nothing to animate, so the reward is shown at once.
            AddTurnReward(Turn_Reward);
        }
    }

    public void OnTurnForTen()
    {
        for (int i = 0; i < Ten_Reward.Count; i++)
        {
            // Each of the ten rewards gets its own tip, then the panel is redrawn once.
            AddTurnReward(Ten_Reward[i]);
        }
        RefreshPanel();
    }

    /// <summary>
    /// Shows what a wheel, lottery or limited shop gave; the server has already credited it.
    /// </summary>
    public void AddTurnReward(RewardData reward)
    {
        if (reward == null)
        {
            return;
        }
        // Shows the name and the count joined by a plus sign. For example, a reward named Gold
        // with count 100 shows "Gold+100".
        TipManager.GetInstance().ShowPropertyTextItem(reward.GetRewardName() + "+" + reward.rewardCount);
    }

    // ---------- grow-up rewards ----------

    public List<ActivityRewardData> GetActivityRewardData(ushort type)
    {
        List<ActivityRewardData> list;
        // On a miss an empty list is created and stored, so later callers share that same list.
        if (!activityRewardDic.TryGetValue(type, out list))
        {
            list = new List<ActivityRewardData>();
            activityRewardDic.Add(type, list);
        }
        return list;
    }

    private void SetRewardData(ActivityType type, List<ActivityRewardData> list)
    {
        // The new list replaces the old one, and the type's new-reward mark is cleared.
        activityRewardDic[(ushort)type] = list;
        newRewardTypes.Remove((byte)type);
        RefreshPanel();
    }

    // A claimed tier leaves its list and shows what it gave (the server credits it).
    private void RemoveRewardData(ActivityType type, ushort id)
    {
        List<ActivityRewardData> list = GetActivityRewardData((ushort)type);
        // Looked up by id. When the id is not in the list, no tip is shown, but the sound and the
        // redraw still happen.
        ActivityRewardData claimed = list.Find(d => d.id == id);
        if (claimed != null)
        {
            list.Remove(claimed);
            TipManager.GetInstance().ShowAddItemTip(claimed.GetRewardList());
        }
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        RefreshPanel();
    }

    public void OnApplyPlayerLvUpReward(List<ActivityRewardData> list)
    {
        SetRewardData(ActivityType.PLAYER_LEVEL, list);
    }

    public void OnApplyBuildLvUpReward(List<ActivityRewardData> list)
    {
        SetRewardData(ActivityType.BUILD_LEVEL_UP, list);
    }

    public void OnApplyGuanKaStarReward(List<ActivityRewardData> list, int guanQiaStar)
    {
        // The stars are stored before SetRewardData redraws, so the panel sees the new count. The
        // arena rank below follows the same order.
        selfStars = guanQiaStar;
        SetRewardData(ActivityType.GUANKA_STAR, list);
    }

    public void OnApplyArenaRankReward(List<ActivityRewardData> list, int rank)
    {
        selfArenaRank = rank;
        SetRewardData(ActivityType.ARENA_RANK, list);
    }

    public void ApplyClaimPlayerLvReward(ushort id)
    {
        ActivityAction.GetInstance().ApplyClaimPlayerLvReward(id);
    }

    public void ApplyClaimGuanQiaStarReward(ushort id)
    {
        ActivityAction.GetInstance().ApplyClaimGuanQiaStarReward(id);
    }

    public void ApplyClaimArenaRankReward(ushort id)
    {
        ActivityAction.GetInstance().ApplyClaimArenaRankReward(id);
    }

    public void ApplyClaimBuildLvReward(ushort id)
    {
        ActivityAction.GetInstance().ApplyClaimBuildLvReward(id);
    }

    public void OnApplyClaimPlayerLvReward(ushort id)
    {
        RemoveRewardData(ActivityType.PLAYER_LEVEL, id);
    }

    public void OnApplyClaimGuanQiaStarReward(ushort id)
    {
        RemoveRewardData(ActivityType.GUANKA_STAR, id);
    }

    public void OnApplyClaimArenaRankReward(ushort id)
    {
        RemoveRewardData(ActivityType.ARENA_RANK, id);
    }

    public void OnApplyClaimBuildLvReward(ushort id)
    {
        RemoveRewardData(ActivityType.BUILD_LEVEL_UP, id);
    }

    // ---------- month check-in and vip exp ----------

    public void ApplyMonthInfo()
    {
        // The reply comes back through the On methods. This class shows none for month data.
        ActivityAction.GetInstance().ApplyMonthInfo();
    }

    public void OnApplyVIPExp(VipExpData data)
    {
        // The reply object is kept as it is, then the panel is redrawn.
        vipExpData = data;
        RefreshPanel();
    }
}
