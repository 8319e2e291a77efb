using System.Collections.Generic;

/// <summary>
/// A goods row of the shop table: what it sells (typeID as a RewardType, goodIds) and, paired by
/// position, the counts it can come in ("1$5$10") and the price of each count ("100$450$850"),
/// paid in currencyType (a Currency.CURRENCY_TYPE).
/// </summary>
public class MallGoodsInfo
{
    public int id;
    public string name;
    public string icon;
    public RewardType typeID;
    public int goodIds;
    public string goodsNums;
    public string currencyNums;
    public byte currencyType;

    public List<int> GoodsNum_List = new List<int>();
    public List<int> CurrencyNum_list = new List<int>();
}
