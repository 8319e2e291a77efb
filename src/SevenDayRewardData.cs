using System.Collections.Generic;

/// <summary>
/// One day of the seven-day sign-in: free rewards (gotReward 1 means claimable) and one reward
/// that can be bought for buyDim diamonds (buyReward 1 means bought).
/// </summary>
public class SevenDayRewardData
{
    public int day;
    public byte gotReward;
    public List<RewardData> rewardList = new List<RewardData>();
    public byte buyReward;
    public RewardData buyRewardData;
    public short buyDim;
}
