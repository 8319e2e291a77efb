/// <summary>
/// One reward: its type (RewardType), the id within that type and the count. A caught captain or
/// sailor also carries the object that was made for it.
/// </summary>
public class RewardData
{
    public byte rewardType;
    public int rewardId;
    public int rewardCount;
    public string name;

    private Officer officer;
    private SailorData sailor;

    /// <summary>
    /// The table row the reward stands for: a Currency, BackpackInfo, WarshipInfo, OfficerInfo,
    /// SailorInfo or MedalInfo; null for other types or an unknown id.
    /// </summary>
    public object GetRewardInfo()
    {
        switch ((RewardType)rewardType)
        {
            case RewardType.CURRENCY:
                Currency currency = new Currency();
                currency.type = (Currency.CURRENCY_TYPE)rewardId;
                currency.restAmount = rewardCount;
                return currency;
            case RewardType.ITEM:
                return ItemPool.GetBackPackInfo(rewardId);
            case RewardType.WARSHIP:
                return WarshipPool.GetWarshipInfo(rewardId);
            case RewardType.CAPTAIN:
                return OfficerPool.GetInfo((ushort)rewardId);
            case RewardType.SAILOR:
                return SailorPool.GetSailorInfo((ushort)rewardId);
            case RewardType.MEDAL:
                return MedalPool.GetMedalInfo((ushort)rewardId);
            default:
                return null;
        }
    }

    /// <summary>
    /// The name the server sent, else the name of the table row.
    /// </summary>
    public string GetRewardName()
    {
        if (!string.IsNullOrEmpty(name))
        {
            return name;
        }
        object info = GetRewardInfo();
        if (info is Currency) return ((Currency)info).name;
        if (info is BackpackInfo) return ((BackpackInfo)info).name;
        if (info is WarshipInfo) return ((WarshipInfo)info).chineseName;
        if (info is OfficerInfo) return ((OfficerInfo)info).name;
        if (info is SailorInfo) return ((SailorInfo)info).name;
        if (info is MedalInfo) return ((MedalInfo)info).name;
        return string.Empty;
    }

    public string GetQualityBorderSpriteName()
    {
        return Config.GetQualityBorderSpriteName(GetRewardInfo());
    }

    public void SetOfficer(Officer tOfficer)
    {
        officer = tOfficer;
    }

    public Officer GetOfficer()
    {
        return officer;
    }

    public void SetSailor(SailorData tSailor)
    {
        sailor = tSailor;
    }

    public SailorData GetSailor()
    {
        return sailor;
    }
}
