using System.Collections.Generic;

/// <summary>
/// A row of the mission table. awardCurrencys holds "type$amount" pairs and awardGoods
/// "rewardType$id$count" triples, both joined by ';'; MissionPool fills the lists from them.
/// </summary>
public class MissionInfo
{
    public int id;
    public string name;
    public string description;
    public string awardCurrencys = string.Empty;
    public string awardGoods = string.Empty;

    public List<Currency> awardCurrencyList = new List<Currency>();
    public RewardData rewardData;
    public List<RewardData> rewardDataList = new List<RewardData>();
}
