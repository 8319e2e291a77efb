using System.Collections.Generic;

/// <summary>
/// An exchange row of the spring festival: the rewards it costs, what it gives and how many
/// exchanges are left.
/// </summary>
public class SpringItemData
{
    public int rowID;
    public byte rowItemCount;
    public RewardData rewardData = new RewardData();
    public short canExchangeCount;
    private List<RewardData> rewardDataList = new List<RewardData>();

    public List<RewardData> GetRewardDataList()
    {
        return rewardDataList;
    }
}
