using System.Collections.Generic;

/// <summary>
/// First-purchase gift: isGet once bought, isFinish once its rewards are claimed.
/// </summary>
public class RurchaseFrishData
{
    public short dim;
    public bool isGet;
    public bool isFinish;
    public List<RewardData> rewardList = new List<RewardData>();
}
