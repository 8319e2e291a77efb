using System.Collections.Generic;

/// <summary>
/// One limited-time event entry as the server lists it: its type, goal progress (finishNum),
/// claim state and rewards, and a countdown to its end.
/// </summary>
public class LimitActivityData
{
    public byte activityType;
    public ushort activityId;
    public string startTime = string.Empty;
    public string endTime = string.Empty;
    public byte day;
    public int giftBagPrice;
    public int finishNum;
    public byte canClaim;
    public byte claimed;
    public string title = string.Empty;
    public string context = string.Empty;
    public MyTimeByDouble leftTime;
    private List<RewardData> rewardList = new List<RewardData>();

    // Text of an event type's name: NameStringBase + the type.
    public const int NameStringBase = 9200;

    /// <summary>
    /// The server's title where it sends one, else the event type's name from the text table.
    /// </summary>
    public string name
    {
        get { return string.IsNullOrEmpty(title) ? Config.ConfigString[NameStringBase + activityType] : title; }
    }

    /// <summary>
    /// Icon base name under Config.ActivityIconPath; screens append "1" (background) or "2".
    /// </summary>
    public string icon
    {
        get { return "huodong" + activityType; }
    }

    public bool IsCanClaim
    {
        get { return canClaim == 1 && claimed == 0; }
    }

    public void AddRewardData(RewardData data)
    {
        rewardList.Add(data);
    }

    public List<RewardData> GetRewardList()
    {
        return rewardList;
    }
}
