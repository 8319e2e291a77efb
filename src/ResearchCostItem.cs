/*
 * Shows one currency cost row for a research project. ResearchCostInfo holds the currency type
 * with the needed and current amounts, and ResearchCostItem draws it. SetItemValue casts the
 * pooled item and refreshes, setting the currency sprite, both amounts and an allowed or
 * not-allowed marker.
 */
using UnityEngine;

public class ResearchCostInfo
{
    public byte currencyType;
    public int needCurrencyNum;
    public int nowCurrencyNum;

    public bool isCurrencyEnough
    {
        get
        {
            // An equal amount counts as enough: need 100 with 100 held returns true, and need 100
            // with 99 held returns false.
            if (needCurrencyNum <= nowCurrencyNum)
            {
                return true;
            }
            return false;
        }
    }
}

public class ResearchCostItem : MonoBehaviour, IItemValue
{
    public UISprite sprCurrentcyIcon;
    public UILabel labNeedValue;
    public UILabel labNowValue;
    public GameObject allowObj;
    public GameObject unAllowObj;

    ResearchCostInfo researchCostInfo;

    public void SetItemValue(object item)
    {
        researchCostInfo = (ResearchCostInfo)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return researchCostInfo;
    }

    public void Refresh()
    {
        if (researchCostInfo != null)
        {
            Currency currency = new Currency();
            // The stored byte is cast to the currency enum so a temporary Currency can supply the
            // sprite name for that type.
            currency.type = (Currency.CURRENCY_TYPE)researchCostInfo.currencyType;
            sprCurrentcyIcon.spriteName = currency.spriteName;
            labNeedValue.text = GameManager.GetInstance().GetPlayer().ToChineseK(researchCostInfo.needCurrencyNum);
            labNowValue.text = GameManager.GetInstance().GetPlayer().ToChineseK(researchCostInfo.nowCurrencyNum);
            // The allowed and not-allowed markers are switched together, so only one is ever
            // visible after Refresh.
            if (researchCostInfo.isCurrencyEnough)
            {
                allowObj.SetActive(true);
                unAllowObj.SetActive(false);
            }
            else
            {
                unAllowObj.SetActive(true);
                allowObj.SetActive(false);
            }
        }
    }
}
