using System.Text;
using UnityEngine;

/// <summary>
/// One sweep of a shipyard level in the sweep window: its number and what it brought, one line a reward.
/// </summary>
public class FactorySweepItem : MonoBehaviour
{
    public UILabel labTimes;
    public UILabel labRewards;

    public void Refresh(FactoryFightResult result)
    {
        labTimes.text = result.FightTimes.ToString();
        StringBuilder sb = new StringBuilder();
        foreach (RewardData reward in result.rewardList)
        {
            sb.Append(reward.GetRewardName()).Append(" x").Append(reward.rewardCount).Append('\n');
        }
        labRewards.text = sb.ToString().TrimEnd('\n');
    }
}
