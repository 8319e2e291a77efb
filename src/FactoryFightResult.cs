using System.Collections.Generic;

/// <summary>
/// The outcome of one shipyard fight or sweep: its number (or the fights left) and the rewards.
/// </summary>
public class FactoryFightResult
{
    public bool isWin;
    public int FightTimes;
    public List<RewardData> rewardList = new List<RewardData>();

    public void AddReward(RewardData reward)
    {
        rewardList.Add(reward);
    }
}
