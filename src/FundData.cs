using System.Collections.Generic;

/// <summary>
/// A fund (growth fund and the like): its price and VIP need, whether it was bought, and the
/// diamonds each level pays out.
/// </summary>
public class FundData
{
    public byte activityType;
    public bool isPay;
    public byte vipLevel;
    public int money;
    public List<RewardDataGroup> rewardDataGroupList = new List<RewardDataGroup>();

    /// <summary>
    /// Diamonds the fund pays over all its levels.
    /// </summary>
    public int GetAllDim()
    {
        int sum = 0;
        foreach (RewardDataGroup group in rewardDataGroupList)
        {
            sum += group.money;
        }
        return sum;
    }
}
