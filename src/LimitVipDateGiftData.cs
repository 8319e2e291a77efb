using System.Collections.Generic;

/// <summary>
/// The daily or weekly gift of one VIP level; state is the server's (bought or not).
/// </summary>
public class LimitVipDateGiftData
{
    public byte vipLv;
    public byte state;
    public int originalPrice;
    public int currentPrice;
    private List<RewardData> rewardList = new List<RewardData>();

    public void AddRewardData(RewardData data)
    {
        rewardList.Add(data);
    }

    public List<RewardData> GetRewardList()
    {
        return rewardList;
    }
}
