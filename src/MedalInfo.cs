/*
 * Holds one medal row: the raw strings as read from the table, plus parsed containers filled
 * through the Add methods. The property dictionaries are keyed by property id, so adding the same
 * id again replaces its value. The condition lists keep every value in the order it was added. The
 * getters return the containers themselves, not copies.
 */
using System.Collections.Generic;

/// <summary>
/// A row of the medal table. MedalPool fills the dictionaries and lists from the "id$value"
/// strings after the row is read.
/// </summary>
public class MedalInfo
{
    public ushort medalId;
    public string name;
    public string icon;
    public byte quality;
    public byte medalQuality;
    /// <summary>
    /// These default to empty text, so a row that has no value for them holds an empty string
    /// rather than null.
    /// </summary>
    public string baseProperty = string.Empty;
    public string mapProperty = string.Empty;
    public string exchangeConditions = string.Empty;
    public string exchangeConditionNums = string.Empty;
    public int exchangeNeedCurrencyIds;
    public int exchangeNeedCurrencyNums;

    private Dictionary<byte, int> basePropertyDic = new Dictionary<byte, int>();
    private Dictionary<byte, int> mapPropertyDic = new Dictionary<byte, int>();
    private List<int> buyConditionList = new List<int>();
    private List<int> buyConditionNumList = new List<int>();

    public void AddBaseProperty(byte id, int value)
    {
        // A repeated property id overwrites the earlier value.
        basePropertyDic[id] = value;
    }

    public Dictionary<byte, int> GetBasePropertyDic()
    {
        return basePropertyDic;
    }

    public void AddMapProperty(byte id, int value)
    {
        mapPropertyDic[id] = value;
    }

    public Dictionary<byte, int> GetMapPropertyDic()
    {
        return mapPropertyDic;
    }

    public void AddBuyCondition(int condition)
    {
        // Duplicates are kept, and their order is the order the values were added.
        buyConditionList.Add(condition);
    }

    public List<int> GetBuyConditionList()
    {
        return buyConditionList;
    }

    public void AddBuyConditionNum(int num)
    {
        buyConditionNumList.Add(num);
    }

    public List<int> GetBuyConditionNumList()
    {
        return buyConditionNumList;
    }
}
