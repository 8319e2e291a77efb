using System.Collections.Generic;

/// <summary>
/// The daily mission rewards at a player level, per mission quality; each string holds
/// "type$amount" pairs joined by ';'.
/// </summary>
public class MissionRewardInfo
{
    public int playerLv;
    public string green = string.Empty;
    public string blue = string.Empty;
    public string purple = string.Empty;

    public List<Currency> GreenAwardCurrencyList = new List<Currency>();
    public List<Currency> BlueAwardCurrencyList = new List<Currency>();
    public List<Currency> PurpleAwardCurrencyList = new List<Currency>();
}
