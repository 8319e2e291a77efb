using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Checks and spends the player's currencies; a shortfall opens the tip that pays it in diamonds
/// and then calls the caller back.
/// </summary>
public class CurrencyController : IHandler
{
    private Player player;

    public HandlerType GetHanderType()
    {
        return HandlerType.CURRENCY;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public int GetCurrencyAmount(Currency.CURRENCY_TYPE type)
    {
        return player.GetCurrentCurrencyNum((byte)type);
    }

    public bool IsHaveCurrency(List<Currency> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (GetCurrencyAmount(list[i].type) < list[i].restAmount)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Spends num at once when there is enough. Otherwise a diamond shortfall shows the pay tip;
    /// any other one opens the tip that pays the shortfall in diamonds and then sends
    /// backFunctionName to backObj (the server then charges what is held plus those diamonds).
    /// </summary>
    public bool UseCurrency(Currency.CURRENCY_TYPE type, int num, GameObject backObj = null, string backFunctionName = null)
    {
        Currency currency = new Currency();
        currency.type = type;
        currency.restAmount = num;
        return UseAllCurrency(new List<Currency>() { currency }, backObj, backFunctionName);
    }

    public bool UseAllCurrency(List<Currency> list, GameObject backObj = null, string backFunctionName = null)
    {
        if (IsHaveCurrency(list))
        {
            for (int i = 0; i < list.Count; i++)
            {
                byte type = (byte)list[i].type;
                player.SetCurrentCurrencyNum(type, player.GetCurrentCurrencyNum(type) - list[i].restAmount);
            }
            PlayerTitle.GetInstance().Refresh();
            return true;
        }
        List<Currency> lack = new List<Currency>();
        for (int i = 0; i < list.Count; i++)
        {
            int have = GetCurrencyAmount(list[i].type);
            if (have >= list[i].restAmount)
            {
                continue;
            }
            if (list[i].type == Currency.CURRENCY_TYPE.DIAMOND)
            {
                TipPay.Show();
                return false;
            }
            Currency c = new Currency();
            c.type = list[i].type;
            c.restAmount = list[i].restAmount - have;
            lack.Add(c);
        }
        GameObject prefab = Resources.Load(Config.TipPath + "CurrencyToDimTip") as GameObject;
        GameObject go = NGUITools.AddChild(TipManager.GetInstance().panelObj, prefab);
        go.GetComponent<CurrencyToDimTip>().SetCurrencyTip(lack, backObj, backFunctionName);
        return false;
    }

    /// <summary>
    /// Diamonds that buy the listed amounts at the exchange table's rates (units per diamond),
    /// each rounded up; a currency with no rate costs one diamond per unit.
    /// </summary>
    public int GetCoveredDiamondByMulti(List<Currency> list)
    {
        int total = 0;
        for (int i = 0; i < list.Count; i++)
        {
            CurrencyRateInfo info = CurrencyPool.GetCurrencyRateInfo((byte)list[i].type);
            int rate = (info != null && info.rate > 0) ? info.rate : 1;
            total += (list[i].restAmount + rate - 1) / rate;
        }
        return total;
    }

    /// <summary>
    /// Diamonds to finish a wait at once: one a started minute, none when nothing is left.
    /// </summary>
    public int CostNeedDiamond(float second)
    {
        if (second <= 0)
        {
            return 0;
        }
        return Mathf.CeilToInt(second / 60);
    }

    /// <summary>
    /// Oil, colour metal and parts show once the player reaches the level that opens their mine.
    /// </summary>
    public bool CheckOpenCurrency(Currency.CURRENCY_TYPE type)
    {
        BuildingType mine;
        switch (type)
        {
            case Currency.CURRENCY_TYPE.OIL: mine = BuildingType.OILMINE; break;
            case Currency.CURRENCY_TYPE.COLORMETAL: mine = BuildingType.COLORMETALMINE; break;
            case Currency.CURRENCY_TYPE.PRECISIONPART: mine = BuildingType.PRECISIONPARTMINE; break;
            default: return true;
        }
        ConstructionOpenInfo info = ConstructionPool.GetOpenInfo((int)mine);
        return info == null || player.level >= info.lv;
    }

    /// <summary>
    /// Asks the server for the energy recovered so far; the reply restarts the recover timer.
    /// </summary>
    public void ApplyRecoverJingLi()
    {
        PlayerAction.GetInstance().ApplyRecoverEnergy();
    }

    public void OnApplyCurrency(byte type, int amount)
    {
        player.SetCurrentCurrencyNum(type, amount);
    }
}
