/*
 * Shows one item-card offer in an activity list. Init sets up the reward pool and the button
 * clicks. Refresh picks month or week card data by activityType, fills the labels from config
 * strings and recharge entries, and shows a claim or a buy button depending on the remaining days.
 * Clicks go through FundAction and ChongZhiController.
 */
using UnityEngine;

public class DaojuYuekaItemGroup : AbsActivityItemGroup
{
	public UILabel				labTip;
	public UILabel				labVip;
	public UILabel				labClaim;
	public UILabel				labButton;
	public UILabel				labPrice;
	public UIButton				buttonClaim;
	public GameObject			buttonBuy;
	public GameObject			ProviderObj;
	public UIGrid				ProviderGrid;
	public GameObject			AliPayObj;
	public GameObject			PayPalObj;
	
	/// <summary>
	/// Any value other than MONTH_ITEM_CARD sends Refresh and ToRurchase down the week card path
	/// with recharge entry 9.
	/// </summary>
	public ActivityType			activityType = ActivityType.MONTH_ITEM_CARD;
	
	private UIItemListPool		itemListPool = new UIItemListPool();

	// Use this for initialization
	public override void Init () 
	{
		itemListPool.Init(Config.RewardItem, 1, grid.gameObject);
		// The prefab's buttons: the claim button's collider, the claim and buy clicks.
		buttonClaim.gameObject.AddComponent<BoxCollider>();
		UIEventListener.Get(buttonClaim.gameObject).onClick = go => GetReward();
		UIEventListener.Get(buttonBuy).onClick = go => ToRurchase();
	}
	
	public override void Refresh()
	{
		// Month data is the default. The week branch swaps in WeekGoodsCardData only when recharge
		// entry 9 exists; otherwise the labels and rewards below still come from the month card.
		GoodsCardData data = fundController.MoneyGoodsCardData; 
		if (activityType == ActivityType.MONTH_ITEM_CARD)
		{
			labTip.text = Config.ConfigString[3612].Replace("{NAME}", Config.ConfigString[3611]);
			
			ChongZhiInfo chongzhi8 = RechargePool.GetChongZhiInfo(8);
			if (chongzhi8 != null)
				labPrice.text = chongzhi8.fuhao+chongzhi8.money;
		}
		else
		{
			labTip.text = Config.ConfigString[3626].Replace("{NAME}", Config.ConfigString[3625]);
			
			ChongZhiInfo chongzhi9 = RechargePool.GetChongZhiInfo(9);
			if (chongzhi9 != null)
			{
				data = fundController.WeekGoodsCardData; 
				labPrice.text = chongzhi9.fuhao+chongzhi9.money;
			}
		}
		
		labVip.text = Config.ConfigString[3613].Replace("{1}", data.vipRank.ToString());
		labClaim.text = Config.ConfigString[3614].Replace("{DAY}", data.goodsYueKaDay.ToString());
		
		// Any remaining day means the card is owned: buy is hidden, and the claim collider is on
		// only while today's reward is untaken.
		if (data.goodsYueKaDay > 0)
		{
			this.buttonBuy.SetActive(false);
			if (data.isGetGoodsYueKaToday)
			{
				buttonClaim.GetComponent<BoxCollider>().enabled = false;
				labButton.text = Config.ConfigString[1629];
			}
			else
			{
				buttonClaim.GetComponent<BoxCollider>().enabled = true;
				labButton.text = Config.ConfigString[1007];
			}
			
			buttonClaim.gameObject.SetActive(false);
			buttonClaim.gameObject.SetActive(true);
		}
		else
		{
			this.buttonBuy.SetActive(true);
			// When the card is not owned, the button shows recharge entry 8's symbol and amount
			// for either card type, or "30" if that entry is absent.
			if(RechargePool.GetChongZhiInfo(8) != null)
			{
				this.labButton.text = RechargePool.GetChongZhiInfo(8).fuhao + RechargePool.GetChongZhiInfo(8).money.ToString();
			}
			else
			{
				this.labButton.text = "30";
			}
		}
		
		itemListPool.Refresh(data.goodsYuekaRewardList, "SetItemValue");
	}

	public override ActivityType GetActivityType()
	{
		return activityType;
	}
	
	public void GetReward()
	{
		MusicManager.instance.Play(AudioConfig.UI_Award_BT,null);
		FundAction.GetInstance().ApplyClaimGoodsYueKa(activityType);
	}
	
	public void ToRurchase()
	{
		if (activityType == ActivityType.MONTH_ITEM_CARD)
		{
			// A purchase starts only with five or fewer days left. At six days, for example, the
			// click does nothing.
			if (fundController.MoneyGoodsCardData.goodsYueKaDay <= 5)
				ChongZhiController.InitiatePurchase(8, string.Empty);
		}
		else
		{
			if (fundController.WeekGoodsCardData.goodsYueKaDay <= 5)
				ChongZhiController.InitiatePurchase(9, string.Empty);
		}
	}
	
	public void ToAliPay()
	{
		NGUITools.SetActive (ProviderObj, false);
		OpenXLiveController.GetInstance().ToAliPayProvider();
	}

	public void ToPayPal()
	{
		NGUITools.SetActive (ProviderObj, false);
		OpenXLiveController.GetInstance().ToPayPalProvider();
	}
	
	public void ShowProvider(System.Collections.Generic.List<string> idList)
	{
		NGUITools.SetActive (ProviderObj, true);
		// With at least two ids, and the first two being Alipay and PayPal in either order, the
		// objects are renamed with a 1 or 2 prefix following list order before the grid
		// repositions.
		if(idList.Count > 1)
		{
			if(idList[0].Equals("Alipay") && idList[1].Equals("PayPal"))
			{
				AliPayObj.name = "1AliPayOb";
				PayPalObj.name = "2AliPayOb";
			}
			else if(idList[1].Equals("Alipay") && idList[0].Equals("PayPal"))
			{
				AliPayObj.name = "2AliPayOb";
				PayPalObj.name = "1AliPayOb";
			}
		}
		ProviderGrid.Reposition ();
	}
	
	public void CloseProvider()
	{
		NGUITools.SetActive (ProviderObj, false);
	}
	
	private FundController fundController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController;
		}
	}
	
	private ChongZhiController chongzhiController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController;
		}
	}
}
