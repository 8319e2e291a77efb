/*
 * Attendance screen with three parts: the monthly sign-in entry, the block for limited activity
 * 23, and an online-time reward. Init builds the two reward pools and wires the buttons, and Show
 * requests the limited activity list and sends message 8901. Refresh fills each part from the
 * controllers, while Update rewrites the countdown labels every frame. The online reward shown is
 * looked up in PersistTimePool by the count already claimed plus one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttendancePanel : BasePanel
{
    public UITable allTable;
    public UITable AttendanceTable;
    private UIItemListPool addUpActivityPool = new UIItemListPool();
    public UIItemListPool continuousTimeActivityPool = new UIItemListPool();
    public UIButton AttendanceButton;
    public MonthCheckItem monthCheckItem;

    public GameObject aggregateMoney;
    public UITable MoneyTable;
    public UILabel MoneyLabel;
    public UIButton AggregateButton;
    private LimitActivityData data;
    /// <summary>
    /// Filled by GetInstance on first use.
    /// </summary>
    private static AttendancePanel instance = null;
    public float mytime = 0f;
    public UILabel TimeLabel;
    public UIGrid TimeTable;
    public UIButton TimeButton;
    /// <summary>
    /// While true, Update hides the countdown and the reward list and keeps the button shown;
    /// nothing in this class sets it.
    /// </summary>
    public bool AfterReceiving = false;
    private float formerlyTime = 0f;
    private float needTime = 0f;
    public GameObject curShowObj;
    public UILabel showTitle;

    public static AttendancePanel GetInstance()
    {
        if (instance == null)
        {
            // Look up the panel in the scene; a MonoBehaviour created with new has no GameObject.
            instance = FindObjectOfType<AttendancePanel>();
        }
        return instance;
    }

    public override IEnumerator Init()
    {
        // Both pools use the reward item prefab with an initial count of 1.
        addUpActivityPool.Init(Config.RewardItem, 1, MoneyTable.gameObject);
        continuousTimeActivityPool.Init(Config.RewardItem, 1, TimeTable.gameObject);
        // The sign-in button, as the prefab wired it.
        UIEventListener.Get(AttendanceButton.gameObject).onClick = go => ActivityAction.GetInstance().ApplyCheck();
        UIEventListener.Get(TimeButton.gameObject).onClick = go => getRewards();
        UIEventListener.Get(AggregateButton.gameObject).onClick = go => goLimitActivityPanel();

        // Requests the online-time data once at Init, not on each Show.
        PersistTimeAction.GetInstance().GetPersistTimeData();
        // The base enumerator is returned rather than started here, so the caller runs it.
        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        limitActivityController.ApplyLimitActivityList();
        GameClientNet.NetMsg.SendMsg(8901, null);
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        // Hidden first so it stays hidden when no month info exists for controller.MonthId.
        monthCheckItem.gameObject.SetActive(false);
        ActivityController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        MonthCheckInfo info = MonthCheckPool.GetInfo(controller.MonthId);
        if (info != null)
        {
            monthCheckItem.gameObject.SetActive(true);
            List<MonthCheckData> dataList = new List<MonthCheckData>();
            MonthCheckData checkData;
            // A checked month shows the entry just claimed, otherwise the next one; example:
            // MonthCheckCount 3 shows DataList[2] when checked and DataList[3] when not. The
            // checked branch needs a count of at least 1.
            if (controller.IsMonthChecked)
            {
                checkData = info.DataList[controller.MonthCheckCount - 1];
                AttendanceButton.gameObject.SetActive(false);
            }
            else
            {
                checkData = info.DataList[controller.MonthCheckCount];
                AttendanceButton.gameObject.SetActive(true);
            }
            monthCheckItem.SetItemValue(checkData);
        }

        // Kept in the field for goLimitActivityPanel and the per-frame label update.
        data = limitActivityController.GetLimitActivityData(23);
        if (data != null)
        {
            aggregateMoney.SetActive( true);
            addUpActivityPool.Refresh(data.GetRewardList(),"SetItemValue");
            MoneyLabel.text = TimeManager.TimeToDayString((int)data.leftTime.currentTimeByDouble, false);
        }
        else
        {
            aggregateMoney.SetActive(false);
        }

        // lastOnLine also swaps curShowObj and showTitle; an empty list leaves the pool's previous
        // rows in place.
        List<RewardData> rewardDataList = lastOnLine();
        if(rewardDataList.Count != 0)
        {
            continuousTimeActivityPool.Refresh(lastOnLine(), "SetItemValue");
        }
        // mytime is the game time at which the online reward becomes ready.
        mytime = Time.time + (float)activityController.onlineReward.currentTimeByDouble;
      
    }
    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }

    public void getRewards()
    {
        // The claim is sent only once the remaining time truncates to zero or below; example: 0.7
        // seconds left truncates to 0 and already counts.
        if ((int)activityController.onlineReward.currentTimeByDouble <= 0)
        {
            PersistTimeAction.GetInstance().GetRewards();
        }
    }

    public void goLimitActivityPanel()
    {
        if (data != null)
        {
            // The previous window is restored before the limited activity panel opens, and the
            // type is set before the panel refresh so that refresh sees PURCHASE_DIAMOND.
            ReturnBack();
            PanelManager.GetInstance().ShowPanel(Config.LimitActivityPanel, true, false);
            limitActivityController.currentLimitActivityType = ActivityType.PURCHASE_DIAMOND;
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }

    public override void ReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    public void GetMytime()
    {
       
    }

    private List<RewardData> lastOnLine()
    {
        List<RewardData> rewardDatalist = new List<RewardData>();
        // Example: 2 rewards already claimed looks up entry 3; when the pool has no such entry,
        // the reward view is swapped for the title.
        int currShowID = activityController.alreadyGetTheNumber + 1;
        LineRewardInfo info = PersistTimePool.GetlineRewardInfo(currShowID);
        if(info != null)
        {
            curShowObj.SetActive(true);
            showTitle.gameObject.SetActive(false);
            Dictionary<int, rewarData > rewardDict = info.award;
            // Reads keys 0 to Count - 1, so the award dictionary needs consecutive integer keys
            // starting at 0.
            for (int i = 0; i < rewardDict.Count; i++)
            {
                RewardData newdata = new RewardData();
                newdata.rewardType = rewardDict[i].rewardType;
                newdata.rewardId = rewardDict[i].rewardId;
                newdata.rewardCount = rewardDict[i].rewardCount;
                rewardDatalist.Add(newdata);
            }
        }
        else if(info == null)
        {
            curShowObj.SetActive(false);
            showTitle.gameObject.SetActive(true);
        }
               

        return rewardDatalist;
    }

    void Update()
    {
        if (data != null)
        {
            MoneyLabel.text = TimeManager.TimeToDayString((int)data.leftTime.currentTimeByDouble, false);
        }
        // Both branches write the same text; they differ only in the button, shown at zero or
        // below and hidden while time remains, with activeSelf checked to avoid calling SetActive
        // every frame.
        if(activityController.onlineReward.currentTimeByDouble <= 0)
        {
            TimeLabel.text = TimeManager.TimeToDayString((int)activityController.onlineReward.currentTimeByDouble, false);
            if(!TimeButton.gameObject.activeSelf)
            {
                TimeButton.gameObject.SetActive(true);
            }
            
        }
        else
        {
            TimeLabel.text = TimeManager.TimeToDayString((int)activityController.onlineReward.currentTimeByDouble, false);
            if(TimeButton.gameObject.activeSelf)
            {
                TimeButton.gameObject.SetActive(false);
            }
            
        }
        // Applied last, so it overrides the button state chosen above.
        if(AfterReceiving)
        {
            TimeLabel.gameObject.SetActive(false);
            TimeButton.gameObject.SetActive(true);
            TimeTable.gameObject.SetActive(false);
        }
        
    }
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
    public string getTime()
    {
        // Seconds left until mytime, truncated; example: mytime 130.5 at Time.time 100 gives 30.
        int needTime1 = (int)(mytime - Time.time);
        if(AfterReceiving)
        {
            return string.Empty;
        }
        else
        {
            if (needTime1 > 0)
            {
                return TimeManager.TimeToDayString(needTime1, true);
            }
            else
            {
                return Config.ConfigString[8012];
            }
        }
        
    }
    
}
