/*
 * Shows one currency sprite chosen by type after hiding all the others; a click destroys the tip.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 钱币Tip
/// </summary>
public class CurrencyTip : MonoBehaviour
{
    public List<UISprite> currencySpriteList;

    public void SetCurrencyTip(Currency.CURRENCY_TYPE type)
    {
        for (int i = 0; i < currencySpriteList.Count; i++)
        {
            NGUITools.SetActive(currencySpriteList[i].gameObject, false);
        }
        // Types count from 1 here: a type whose byte value is 1 shows sprite 0, so the list must
        // follow the enum order.
        int index = (byte)type - 1;
        NGUITools.SetActive(currencySpriteList[index].gameObject, true);
    }

    public void OnClick()
    {
        NGUITools.Destroy(this.gameObject);
    }

    public void Close()
    {
    }

}
