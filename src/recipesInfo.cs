using System.Collections.Generic;

/// <summary>
/// Row of Data/recipes: one level of a recipe, its currency cost and the elements it needs
/// ("id$id" with "num$num").
/// </summary>
public class recipesInfo
{
    public int id;
    public int level;
    public string upLevelNeedCurrencyTypeIds;
    public string upLevelNeedCurrencyNums;
    public string needElementId;
    public string needElementNum;
    public List<Currency> CurrencyList = new List<Currency>();
    public List<int> IDs = new List<int>();
    public List<int> Nums = new List<int>();
}
