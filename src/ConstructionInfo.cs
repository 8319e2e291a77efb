using System.Collections.Generic;

/// <summary>
/// A building row at one level: its upgrade cost ("typeId$typeId" with "num$num") and the
/// buildings it needs (NeedBuildingIDs at NeedBuildingLv, paired by index).
/// </summary>
public class ConstructionInfo
{
    public int id;
    public string name;
    public byte type;
    public int level;
    public int upLevelTime;
    public string upLevelNeedCurrencyTypeIds;
    public string upLevelNeedCurrencyNums;
    public string upLevelNeedTypeIds;
    public string upLevelNeedLevels;
    public List<int> NeedBuildingIDs = new List<int>();
    public List<int> NeedBuildingLv = new List<int>();

    public List<Currency> GetUpLevelNeedCurrencyList()
    {
        List<Currency> list = new List<Currency>();
        if (string.IsNullOrEmpty(upLevelNeedCurrencyTypeIds) || string.IsNullOrEmpty(upLevelNeedCurrencyNums))
            return list;
        string[] types = upLevelNeedCurrencyTypeIds.Split('$');
        string[] nums = upLevelNeedCurrencyNums.Split('$');
        for (int i = 0; i < types.Length && i < nums.Length; i++)
        {
            Currency currency = new Currency();
            currency.type = (Currency.CURRENCY_TYPE)int.Parse(types[i]);
            currency.restAmount = int.Parse(nums[i]);
            list.Add(currency);
        }
        return list;
    }
}
