using System.Collections.Generic;

/// <summary>
/// A row of Data/climbingRankAward: the award for ranks rankUpLimit..rankDownLimit.
/// </summary>
public class ClimbingRankAwardInfo
{
    public int id;
    public int rankUpLimit;
    public int rankDownLimit;
    public string awardItems = string.Empty;
    public List<RewardData> rewardList = new List<RewardData>();

    /// <summary>
    /// awardItems holds "type$id$count" triples joined by ';'.
    /// </summary>
    public void SetAwardItems()
    {
        rewardList.Clear();
        foreach (string item in awardItems.Split(';'))
        {
            string[] parts = item.Split('$');
            if (parts.Length < 3)
            {
                continue;
            }
            RewardData data = new RewardData();
            data.rewardType = byte.Parse(parts[0]);
            data.rewardId = ushort.Parse(parts[1]);
            data.rewardCount = int.Parse(parts[2]);
            rewardList.Add(data);
        }
    }
}
