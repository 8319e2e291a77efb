/*
 * Shows the diamond month card in an activity list. Refresh reads card state from the fund
 * controller and prices from recharge entry 6. It picks hard-coded price text by account area or
 * channel, then switches between the first-purchase and owned layouts by the remaining day count.
 * The take and renew clicks claim the daily reward or start a purchase, and the provider methods
 * show or hide a payment-choice panel.
 */
using UnityEngine;

public class YueKaItemGroup : AbsActivityItemGroup {
	
	public UILabel dayLabel;
	
	public GameObject GetBtn;
	
	public GameObject RurchaseBtn;
	
	public GameObject EndBtn;
	
	public GameObject FristObj;
	
	public GameObject NoFristObj;
	
	public GameObject ProviderObj;
	
	public UIGrid ProviderGrid;
	
	public GameObject AliPayObj;
	
	public GameObject PayPalObj;
	
	
	public UILabel labelNum;
	
	public UILabel dimLabel;
	
	public UILabel dayDimLabel;
	
	public UILabel uiTitles;
	public UILabel uiTitle0;
	public UILabel uiTitle1;
	public GameObject DimDay;
	
	public GameObject newDimDay;
	
	public GameObject newDimDay2;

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
	
	public override void Init ()
	{
		// The prefab's take and renew buttons.
		UIEventListener.Get(GetBtn).onClick = go => GetReward();
		UIEventListener.Get(RurchaseBtn).onClick = go => ToRurchase();
		return;
	}
	
	public override void Refresh ()
	{
		
		dayLabel.text = fundController.yueKaDay.ToString();

		// A nonzero YueKaMoney is shown as is. Otherwise the title texts are built from recharge
		// entry 6.
		if (fundController.YueKaMoney != 0)
		{
			labelNum.text = fundController.YueKaMoney.ToString();
		}
		else
		{
			string uiTitle = Config.ConfigString[6670];
			string uiTitles1 = Config.ConfigString[6671];
			
			if (RechargePool.GetChongZhiInfo(6) != null)
			{
				ChongZhiInfo chongzhiInfo = RechargePool.GetChongZhiInfo(6);

				string tstr = string.Empty;
				
				// Area type picks the hard-coded text that fills {1} in string 6670. The channel
				// check applies only when none of the listed areas match.
				if(AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
				{
					tstr = uiTitle.Replace("{1}","₩72600");
				}
				else if(AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
				{
					tstr = uiTitle.Replace("{1}","$54.45");

				}
				else if(AccountControl.GetInstance().GetAreaType() == AreaType.China)
				{
					tstr = uiTitle.Replace("{1}","￥330");
				}
				else if(AccountControl.GetInstance().GetAreaType() == AreaType.Formosa)
				{
					tstr = uiTitle.Replace("{1}","NT$ 1650");
				}
				else if(AccountControl.Channel == ChannelType.Android_CyteNia)
				{
					tstr = uiTitle.Replace("{1}","$54.45");
				}
				else
				{
					tstr = uiTitle.Replace("{1}","￥330");
					uiTitles.text = Config.ConfigString[6669].Replace("{A}","3300");
				}
				// The second title joins entry 6's own currency symbol and amount. For example, a
				// symbol "$" and an amount 4.99 give "$4.99".
				string chongzhiMo = uiTitles1.Replace("{1}",chongzhiInfo.fuhao +chongzhiInfo.money);
				uiTitle0.text = tstr;
				uiTitle1.text = chongzhiMo;

				uiTitles.text = Config.ConfigString[6669].Replace("{A}","3300");
				// The daily diamond count comes from the recharge entry itself, not from a config
				// string.
				dayDimLabel.text = RechargePool.GetChongZhiInfo(6).dayDiamond.ToString();
			}
			else
			{
				// Without entry 6, fixed fallback price and daily texts are used.
				labelNum.text = "￥30";
				dayDimLabel.text = "100";
			}
		}
		// Any remaining day shows the owned layout, with the take button until today's reward is
		// claimed and the end button after that. Zero days shows the first-purchase layout with
		// both buttons hidden.
		if (fundController.yueKaDay > 0)
		{
			
			NGUITools.SetActive(FristObj, false);
			NGUITools.SetActive(NoFristObj, true);
			NGUITools.SetActive(DimDay, true);
			
			NGUITools.SetActive(newDimDay, false);
			
			NGUITools.SetActive(newDimDay2, false);
			
			if (!fundController.isGetYueKaToday)
			{
				NGUITools.SetActive(GetBtn, true);
				NGUITools.SetActive(EndBtn, false);
			}
			else
			{
				NGUITools.SetActive(GetBtn, false);
				NGUITools.SetActive(EndBtn, true);
			}
		}
		else
		{
			NGUITools.SetActive(newDimDay, true);
			
			NGUITools.SetActive(newDimDay2, true);
			
			NGUITools.SetActive(DimDay, false);
			
			NGUITools.SetActive(FristObj, true);
			NGUITools.SetActive(NoFristObj, false);
			NGUITools.SetActive(GetBtn, false);
			NGUITools.SetActive(EndBtn, false);
		}
	}
	
	public override ActivityType GetActivityType()
	{
		return ActivityType.MONTH_CARD;
	}
	
	public void GetReward()
	{
		MusicManager.instance.Play(AudioConfig.UI_Award_BT,null);
		// The claim uses id 6, the same id the purchase path sends.
		FundAction.GetInstance().GetYueKa(6);
	}
	
	public void ToRurchase()
	{
		//俄语区合作期间暂时屏蔽月卡
		if(AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
		{
			if (!RussConfig.OpenRecharge)
			{
				TipManager.GetInstance().ShowTip(19);
				return;
			}
		}

		// Renewal is allowed at five or fewer days left. With 5 days the purchase starts; with 6,
		// tip 5809 shows instead.
		if (fundController.yueKaDay <= 5)
		{
			ChongZhiController.InitiatePurchase(6, string.Empty);
		}
		else
		{
			TipManager.GetInstance().ShowTip(5809);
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
		// With at least two ids, the Alipay and PayPal objects are renamed with a 1 or 2 prefix
		// following list order, then the grid repositions.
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
}
