/*
 * A configuration row that links a blueprint to the warship it yields, with the page item and the
 * count that a conversion needs. It also keeps a list of Currency entries that is filled through
 * AddCurrency. GetPageSpriteName picks the page icon: one sprite for LCARRIER ships, otherwise one
 * per star from 0 to 5, and an empty name for any other star.
 */
using System.Collections.Generic;

/// <summary>
/// 船厂图纸转换配置表
/// </summary>
public class WarshipConvertInfo
{
    public ushort blueprintId;

    public ushort warshipId;

    public string warshipName;

    public byte warshipStar;

    public ushort needPageId;

    public ushort needPageNum;

    public string buyNeedCurrencyTypeIds;

    public string buyNeedCurrencyNums;

    private List<Currency> currencyList = new List<Currency>();

    /// <summary>
    /// Looked up from WarshipPool by warshipId on each access.
    /// </summary>
    public WarshipInfo warshipInfo
    {
        get { return WarshipPool.GetWarshipInfo(warshipId); }
    }

    public void AddCurrency(Currency currency)
    {
        currencyList.Add(currency);
    }

    public List<Currency> GetCurrencyList()
    {
        // Returns the live list, so it holds whatever AddCurrency has added so far.
        return currencyList;
    }

    public string GetPageSpriteName()
    {
        // The LCARRIER check comes before the star switch, so carriers get their own sprite
        // whatever their star.
        if (warshipInfo.typeId == WarshipType.LCARRIER)
        {
            return "P_lantutuzhi_xc7";
        }

        switch (warshipStar)
        { 
            case 0:
                return "P_lantutuzhi_xc1";
            case 1:
                return "P_lantutuzhi_xc2";
            case 2:
                return "P_lantutuzhi_xc3";
            case 3:
                return "P_lantutuzhi_xc4";
            case 4:
                return "P_lantutuzhi_xc5";
            case 5:
                return "P_lantutuzhi_xc6";
        }
        return string.Empty;
    }
}
