using System.Collections.Generic;

/// <summary>
/// An amount of one currency; also the reward info of a currency reward.
/// </summary>
public class Currency
{
    // Type values start at 1 (CurrencyTip maps type 1 to sprite 0); reward id 1 is the paid currency.
    public enum CURRENCY_TYPE : byte
    {
        DIAMOND = 1,
        GOLD = 2,
        STEEL = 3,
        OIL = 4,
        COLORMETAL = 5,
        PRECISIONPART = 6,
        PRESTIGE = 7,
        PVP_POINT = 8,
        GUILD_POINT = 9,
        CAPTAIN_POINT = 10,
        UNION_OIL = 11,
    }

    public CURRENCY_TYPE type;
    public int restAmount;

    public string spriteName
    {
        get { return "currency_" + (byte)type; }
    }

    public string name
    {
        get
        {
            CurrencyRateInfo info = CurrencyPool.GetCurrencyRateInfo((byte)type);
            return info != null ? info.name : type.ToString();
        }
    }

    /// <summary>
    /// Pairs "1$2" with "100$50" into diamond 100 and gold 50; a blank id string gives an empty list.
    /// </summary>
    public static List<Currency> GetCurrencyListByString(string typeIds, string nums)
    {
        List<Currency> list = new List<Currency>();
        if (string.IsNullOrEmpty(typeIds) || string.IsNullOrEmpty(nums))
        {
            return list;
        }
        string[] ids = typeIds.Split('$');
        string[] counts = nums.Split('$');
        for (int i = 0; i < ids.Length && i < counts.Length; i++)
        {
            if (ids[i].Trim() == string.Empty)
            {
                continue;
            }
            Currency currency = new Currency();
            currency.type = (CURRENCY_TYPE)byte.Parse(ids[i]);
            currency.restAmount = int.Parse(counts[i]);
            list.Add(currency);
        }
        return list;
    }

    /// <summary>
    /// Shortens big amounts: below 100000 as is, then thousands with K, then millions with M.
    /// </summary>
    public static string ToChineseK(long num)
    {
        if (num < 100000 && num > -100000)
        {
            return num.ToString();
        }
        if (num < 100000000 && num > -100000000)
        {
            return (num / 1000) + "K";
        }
        return (num / 1000000) + "M";
    }
}
