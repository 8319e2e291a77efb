using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Finishes a running timer (building, research, blueprint, unit upgrade) at once: for diamonds,
/// which then calls the caller back, or with the speed-up cards from the backpack.
/// </summary>
public class TimeToDimTip : MonoBehaviour
{
    public UILabel timeLabel;
    public UILabel dimLabel;
    public UIGrid grid;

    private static TimeToDimTip instance;
    private MyTime time;
    private GameObject backObj;
    private string backFunctionName;
    private string parameters;

    public static TimeToDimTip GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        UIEventListener.Get(dimLabel.gameObject).onClick = go => PayDim();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private CurrencyController currencyController
    {
        get { return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY); }
    }

    /// <summary>
    /// parameters tell the server which timer a card shortens ("2$buildingId-level", ...).
    /// </summary>
    public void SetTimeToDimTip(MyTime tTime, GameObject tBackObj, string tBackFunctionName, string tParameters)
    {
        time = tTime;
        backObj = tBackObj;
        backFunctionName = tBackFunctionName;
        parameters = tParameters;
        Refresh();
    }

    /// <summary>
    /// Lists the speed-up cards held now (after one is used, the count drops).
    /// </summary>
    public void Refresh()
    {
        BasePanel.DelAllItem(grid);
        BackpackController bc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        GameObject prefab = Resources.Load(Config.ComponentItemPath + "SpeedUpCardItem") as GameObject;
        foreach (BackpackData data in bc.GetBackpackDataListByPropType(PropType.SPEED_UP_CARD))
        {
            SpeedUpCardItem item = NGUITools.AddChild(grid.gameObject, prefab).GetComponent<SpeedUpCardItem>();
            item.SetItemValue(data);
            item.SetTimeToDimTip(this, parameters);
        }
        grid.Reposition();
        Update();
    }

    void Update()
    {
        if (time == null)
        {
            return;
        }
        int second = Mathf.Max(0, (int)time.currentTime);
        timeLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second / 60 % 60, second % 60);
        dimLabel.text = currencyController.CostNeedDiamond(second).ToString();
    }

    public void PayDim()
    {
        int cost = currencyController.CostNeedDiamond(time == null ? 0 : (int)time.currentTime);
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, cost))
        {
            if (backObj != null)
            {
                backObj.SendMessage(backFunctionName);
            }
        }
        OnClick();
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
