/*
 * Shows one cost entry for a rank promotion: an officer, a backpack item, a currency or an empty
 * slot. Refresh chooses by the stored object's runtime type and activates one of the three child
 * groups; any other type leaves the cell as it was. Item and currency entries show an owned/needed
 * count in NGUI color markup, red when the player has too little.
 */
using System.Collections.Generic;
using UnityEngine;

public class CaptainRankConsumeItem : MonoBehaviour, IItemValue
{
	public GameObject captainObj;

		
	public GameObject noCaptainObj;

		
	public GameObject propObj;

		
	public UILabel labCount;

		
	public UISprite propBorder;

		
	public UIIcon propIcon;

		
	public UISprite captainBorder;

		
	public UISprite captainQuality;

		
	public UIIcon countryIcon;

		
	public UIIcon captainIcon;

		
	public List<GameObject> starList;

		
	/// <summary>
	/// Any of Officer, BackpackData, Currency or null; Refresh ignores other types.
	/// </summary>
	private object consumeItem;

		
	private BackpackController backpackController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
		}
	}

		
	public void SetItemValue(object item)
	{
		this.consumeItem = item;
		this.Refresh();
	}

		
	public object GetItemValue()
	{
		return this.consumeItem;
	}

		
	public void Refresh()
	{
		if (this.consumeItem is Officer)
		{
			this.noCaptainObj.SetActive(false);
			this.propObj.SetActive(false);
			this.captainObj.SetActive(true);
			Officer officer = (Officer)this.consumeItem;
			this.captainBorder.spriteName = Config.GetBorderSpriteName(officer.officerInfo.quality, true);
			this.captainQuality.spriteName = officer.officerInfo.GetQualitySpriteName();
			this.countryIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(officer.officerInfo), -1, -1, -1, -1, -1);
			this.captainIcon.SetIcon(officer.officerInfo);
			// Stars below promotionStarlv are shown and the rest hidden.
			for (int i = 0; i < this.starList.Count; i++)
			{
                if (i < officer.promotionStarlv)
                {
                    this.starList[i].gameObject.SetActive(true);
                }
                else
                {
                    this.starList[i].gameObject.SetActive(false);
                }
			}
			// Officer entries show no count.
			this.labCount.text = string.Empty;
		}
		else if (this.consumeItem is BackpackData)
		{
			this.noCaptainObj.SetActive(false);
			this.captainObj.SetActive(false);
			this.propObj.SetActive(true);
			BackpackData backpackData = (BackpackData)this.consumeItem;
			this.propBorder.spriteName = Config.GetQualityForSpriteName(backpackData.GetInfo().quality);
			this.propIcon.SetIcon(backpackData.GetInfo());
			string str = "[ffffff]";
			// The owned amount comes from the backpack; a missing entry counts as 0 and turns the
			// label red. Needing 3 with 1 owned gives "[ff0000]1[-]/3".
			int num = 0;
			if (this.backpackController.GetData(backpackData.id) != null)
			{
				num = this.backpackController.GetData(backpackData.id).num;
				if (backpackData.num > num)
				{
					str = "[ff0000]";
				}
			}
			else
			{
				str = "[ff0000]";
			}
			this.labCount.text = string.Concat(new object[]
			{
				str,
				num,
				"[-]/",
				backpackData.num
			});
		}
		else if (this.consumeItem is Currency)
		{
			this.noCaptainObj.SetActive(false);
			this.captainObj.SetActive(false);
			this.propObj.SetActive(true);
			Currency currency = (Currency)this.consumeItem;
			// Currency entries use the fixed quality value 4 for their border.
			this.propBorder.spriteName = Config.GetQualityForSpriteName(4);
			this.propIcon.SetIcon(currency);
			string str2 = "[ffffff]";
			// The owned amount is the player's captainPoint; with 50 needed and 20 held, the label
			// reads "[ff0000]20[-]/50".
			if (currency.restAmount > GameManager.GetInstance().GetPlayer().captainPoint)
			{
				str2 = "[ff0000]";
			}
			this.labCount.text = string.Concat(new object[]
			{
				str2,
				GameManager.GetInstance().GetPlayer().captainPoint,
				"[-]/",
				currency.restAmount
			});
		}
		else if (this.consumeItem == null)
		{
			this.captainObj.SetActive(false);
			this.propObj.SetActive(false);
			this.noCaptainObj.SetActive(true);
			this.labCount.text = string.Empty;
		}
	}

		
	/// <summary>
	/// Only backpack entries open a detail tip; other entries ignore the call.
	/// </summary>
	public void OnShowPropDetail()
	{
		if (this.consumeItem is BackpackData)
		{
			BackpackData backpackData = (BackpackData)this.consumeItem;
			TipManager.GetInstance().ShowAllGoodsDetailTip(backpackData.GetInfo());
		}
	}
}
