/// <summary>
/// One reward of an online-time row (LineRewardInfo.award).
/// </summary>
public class rewarData
{
    public byte rewardType;
    public ushort rewardId;
    public int rewardCount;
}
