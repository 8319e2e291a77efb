/*
 * Fills one star-upgrade cost row: the money cost formatted by the player's ToChineseK, and an
 * item cost shown as owned over needed. The item part is hidden when there is no icon name or the
 * need is zero. SendShengXing asks OfficerAction to upgrade the star of captainOperateItem's
 * captain by id.
 */
using UnityEngine;

public class CaptainShengXingItem : MonoBehaviour
{
	public CaptainOperateItem captainOperateItem;
    public UILabel moneyLabel;
	public UILabel labItem;
	public UIIcon itemIcon;

	private CurrencyController currencyController
	{
		get
		{
			return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
		}
	}

	private BackpackController backpackController
	{
		get
		{
			return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
		}
	}

    public void SetItemValue(int tMoney,string tIcon,int tItemNum,int NowNum)
    {
        moneyLabel.text = GameManager.GetInstance().GetPlayer().ToChineseK(tMoney);
		if(tIcon.Equals(string.Empty) || tItemNum == 0)
		{
			NGUITools.SetActive(itemIcon.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(itemIcon.gameObject, true);
			itemIcon.SetIcon(Config.PropIconPath + tIcon);
			string stingColor = string.Empty;
			if(NowNum < tItemNum)
			{
				stingColor = "[ff0000]";
			}
			// The owned count turns red when short, e.g. 2 of 5 gives "[ff0000]2[-]/5".
			labItem.text = stingColor + NowNum + "[-]/" + tItemNum;
		}
    }


    public void SendShengXing()
    {
        OfficerAction.GetInstance().UpgradeStar(captainOperateItem.tCap.id);
    }


}
