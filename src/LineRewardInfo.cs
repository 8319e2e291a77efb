using System.Collections.Generic;

/// <summary>
/// A row of Data/onlineReward: the id-th online-time reward, after `time` seconds online.
/// </summary>
public class LineRewardInfo
{
    public int id;
    public int time;
    /// <summary>
    /// "type$id$count" triples joined by ';'.
    /// </summary>
    public string reward = string.Empty;
    public Dictionary<int, rewarData> award = new Dictionary<int, rewarData>();

    /// <summary>
    /// Fills award from reward, keyed 0, 1, 2... in the order written.
    /// </summary>
    public void addRewardData()
    {
        award.Clear();
        foreach (string item in reward.Split(';'))
        {
            string[] parts = item.Split('$');
            if (parts.Length < 3)
            {
                continue;
            }
            rewarData data = new rewarData();
            data.rewardType = byte.Parse(parts[0]);
            data.rewardId = ushort.Parse(parts[1]);
            data.rewardCount = int.Parse(parts[2]);
            award.Add(award.Count, data);
        }
    }
}
