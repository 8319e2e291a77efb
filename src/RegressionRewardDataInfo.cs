using System.Collections.Generic;

/// <summary>
/// One day of the returning-player rewards; gotReward 1 means claimable.
/// </summary>
public class RegressionRewardDataInfo
{
    public int day;
    public byte gotReward;
    public List<RewardData> rewardList = new List<RewardData>();
}
