/// <summary>
/// A row of Data/monthCheck: the reward for checking in on `day` of month monthId.
/// </summary>
public class MonthCheckData
{
    public byte monthId;
    public byte day;
    public byte rewardType;
    public ushort rewardId;
    public int rewardCount;

    public RewardData GetRewardData()
    {
        RewardData data = new RewardData();
        data.rewardType = rewardType;
        data.rewardId = rewardId;
        data.rewardCount = rewardCount;
        return data;
    }
}
