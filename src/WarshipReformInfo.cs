using System.Collections.Generic;

/// <summary>
/// One row of Data/warshipReform: a reform level of a warship star, what it adds and what the
/// step to nextId costs. needCurrencyIds and needCurrencyNums are '$'-separated and paired by
/// position; IsPromotEnabled marks a step that promotes the ship rather than reforming it.
/// </summary>
public class WarshipReformInfo
{
    public int id;
    public int nextId;
    public int warshipStar;
    public int level;
    public int addAtk;
    public int addHp;
    public int addSpecialProperty;
    public string needCurrencyIds = "";
    public string needCurrencyNums = "";
    public int needPageNum;
    public bool IsPromotEnabled;

    private List<byte> currencyIdList = new List<byte>();
    private List<int> currencyNumList = new List<int>();

    public void AddCurrencyId(byte id)
    {
        currencyIdList.Add(id);
    }

    public void AddCurrencyNum(int num)
    {
        currencyNumList.Add(num);
    }

    public List<byte> GetCurrencyIdList()
    {
        return currencyIdList;
    }

    public List<int> GetCurrencyNumList()
    {
        return currencyNumList;
    }
}
