/*
 * Base record for one claimable activity reward: id, type, price and a reward list filled through
 * AddReward. IsNewClaim, true only when gotReward is 1, drives the claim button, and subclasses
 * may override it.
 */
using System.Collections.Generic;

public class ActivityRewardData
{
    public ushort id;
    public ActivityType activityType;
    public ushort price;
    public byte gotReward = 0;
    protected List<RewardData> rewardList = new List<RewardData>();

    public virtual bool IsNewClaim
    {
        get
        {
            if (gotReward == 1)
            {
                return true;
            }
            return false;
        }
    }

    public void AddReward( RewardData data )
    {
        rewardList.Add(data);
    }

    public List<RewardData> GetRewardList()
    {
        return rewardList;
    }
}
