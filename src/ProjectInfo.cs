/*
 * Turns a row's two "$"-joined cost strings into typed lists and pairs them index by index into
 * Currency entries. Pairing stops at the shorter list, so types "1$2$3" with nums "100$50" give
 * only two entries.
 */
using System.Collections.Generic;

/// <summary>
/// Row of Data/institutetech: one level (lv) of an institute project type, what it needs and
/// its cost ("typeId$typeId" with "num$num").
/// </summary>
public class ProjectInfo
{
    public int id;
    public byte type;
    public byte lv;
    public string name;
    public string describe;
    public string icon;
    public int mainBaseLv;
    public int needPrestige;
    public int nextLevelId;
    public int upLevelNeedTime;
    public string upLevelNeedCurrencyTypeIds;
    public string upLevelNeedCurrencyNums;

    public List<byte> GetNeedCurrencyTypeIdList()
    {
        // Each value is truncated to a byte, so 300 becomes 44.
        return ParseList(upLevelNeedCurrencyTypeIds).ConvertAll(t => (byte)t);
    }

    public List<int> GetNeedCurrencyNumList()
    {
        return ParseList(upLevelNeedCurrencyNums);
    }

    public List<Currency> GetCurrencyList()
    {
        List<Currency> list = new List<Currency>();
        List<byte> types = GetNeedCurrencyTypeIdList();
        List<int> nums = GetNeedCurrencyNumList();
        for (int i = 0; i < types.Count && i < nums.Count; i++)
        {
            Currency currency = new Currency();
            currency.type = (Currency.CURRENCY_TYPE)types[i];
            currency.restAmount = nums[i];
            list.Add(currency);
        }
        return list;
    }

    private static List<int> ParseList(string str)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(str))
            return list;
        // int.Parse throws on any non-numeric part, including the empty part left by a doubled or
        // trailing "$".
        foreach (string s in str.Split('$'))
            list.Add(int.Parse(s));
        return list;
    }
}
