/*
 * Offers to pay in diamonds for a set of currencies. It lists them, shows the diamond price
 * computed by CurrencyController, and when the price is clicked it spends the diamonds and
 * notifies a caller-supplied object by method name. SetCurrencyTip must run before PayDim, since
 * it sets both the price and the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurrencyToDimTip : MonoBehaviour
{
    public UIGrid grid;
    public UILabel dimLabel;
    GameObject currencyOrItemPrb;

    private GameObject backObj;
    private string backFunctionName;

    private int dimNum;
    private CurrencyController currencyController
    {
        get
        {
            return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        }
    }

    void Awake()
    {
        UIEventListener.Get(dimLabel.gameObject).onClick = go => PayDim();
    }

    /// <summary>
    /// 兑换货币给钻石窗口
    /// </summary>
    /// <param name="list">List.</param>
    /// <param name="tBackObj">T back object.</param>
    /// <param name="tBackFunctionName">T back function name.</param>
    public void SetCurrencyTip(List<Currency> list, GameObject tBackObj, string tBackFunctionName)
    {
        currencyOrItemPrb = ResManager.LoadExist(Config.ComponentItemPath + Config.CurrencyOrItem) as GameObject;

        // One CurrencyOrItem child is added to the grid per currency; the grid is not cleared
        // first.
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = (GameObject)NGUITools.AddChild(grid.gameObject, currencyOrItemPrb);
            CurrencyOrItem coi = go.GetComponent<CurrencyOrItem>();
            coi.SetItem(list[i]);
        }
        grid.Reposition();
        backObj = tBackObj;
        backFunctionName = tBackFunctionName;

        // The price for the whole list, which PayDim later spends.
        dimNum = currencyController.GetCoveredDiamondByMulti(list);
        dimLabel.text = dimNum.ToString();
    }
    public void OnClick()
    {
        NGUITools.Destroy(this.gameObject);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    public void PayDim()
    {
        // Only a successful spend triggers the callback and the panel refresh; a failed spend just
        // closes the tip.
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, dimNum))
        {
            if (backObj != null)
            {
                // Unity's SendMessage calls the named method on the components of backObj; with
                // the default option, it logs an error if none of them has it.
                backObj.SendMessage(backFunctionName);
            }
            PanelManager.GetInstance().RefrushCurrentPanel();
            NGUITools.Destroy(this.gameObject);
        }
        else
        {
            NGUITools.Destroy(this.gameObject);
        }
    }
}
