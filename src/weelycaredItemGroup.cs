/*
 * Shows the diamond weekly card, with the same layout rules as the month card but keyed to
 * weeklyDay and isGetWeeklyToday. Refresh fills the price and daily diamond labels from recharge
 * entry 100, or from entry 6 when 100 is absent. It then switches between the first-purchase and
 * owned layouts. Claims and purchases both use id 100, and the provider methods show or hide a
 * payment-choice panel.
 */
using UnityEngine;

public class WeelyCaredItemGroup : AbsActivityItemGroup {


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
		
		dayLabel.text = fundController.weeklyDay.ToString();
		// All three templates are read up front. The {1} placeholder takes a price text, and {A}
		// in 6669 takes the amount shown in uiTitles.
		string uiTitle = Config.ConfigString[6670];
		string uiTitles0 = Config.ConfigString[6669];
		string uiTitles1 = Config.ConfigString[6671];
		
		// Entry 100 is preferred and entry 6 is the fallback. With neither present, the title and
		// daily labels keep their previous text.
		if (RechargePool.GetChongZhiInfo(100) != null)
		{
			ChongZhiInfo chongzhiInfo = RechargePool.GetChongZhiInfo(100);
			
			string tstr = string.Empty;
			// Both branches write "$19.99" and "1350", so the area and channel check does not
			// change the result here.
			if(AccountControl.GetInstance().GetAreaType() == AreaType.America||
			   AccountControl.Channel == ChannelType.Android_DraviTraFB || AccountControl.Channel == ChannelType.Android_DraviTra)
			{
				
				tstr = uiTitle.Replace("{1}","$19.99");
				uiTitles.text = uiTitles0.Replace("{A}","1350");
			}
			else
			{
				tstr = uiTitle.Replace("{1}","$19.99");
				uiTitles.text = uiTitles0.Replace("{A}","1350");
			}
			string chongzhiMo = uiTitles1.Replace("{1}",chongzhiInfo.fuhao +chongzhiInfo.money);
			uiTitle0.text = tstr;
			uiTitle1.text = chongzhiMo;
			
			
			dayDimLabel.text = RechargePool.GetChongZhiInfo(100).dayDiamond.ToString();
			Debug.Log(RechargePool.GetChongZhiInfo(100).dayDiamond.ToString() + "*******************************");
		}
		
		else if (RechargePool.GetChongZhiInfo(6) != null)
		{
			ChongZhiInfo chongzhiInfo = RechargePool.GetChongZhiInfo(6);
			
			string tstr = string.Empty;
			// In the entry 6 fallback, only the listed area or channels set uiTitles. Any other
			// area gets "￥330", and uiTitles is left as it was.
			if(AccountControl.GetInstance().GetAreaType() == AreaType.America||
			   AccountControl.Channel == ChannelType.Android_DraviTraFB || AccountControl.Channel == ChannelType.Android_DraviTra)
			{
				tstr = uiTitle.Replace("{1}","$19.99");
				uiTitles.text = uiTitles0.Replace("{A}","1350");
			}
			else
			{
				tstr = uiTitle.Replace("{1}","￥330");
			}
			
			string chongzhiMo = uiTitles1.Replace("{1}",chongzhiInfo.fuhao +chongzhiInfo.money);
			uiTitle0.text = tstr;
			uiTitle1.text = chongzhiMo;
			
			dayDimLabel.text = RechargePool.GetChongZhiInfo(6).dayDiamond.ToString();
			Debug.Log(RechargePool.GetChongZhiInfo(6).dayDiamond.ToString() + "///////////////////////////////////");
		}
		
		// Any remaining week day shows the owned layout. The take button shows until today's
		// claim, then the end button.
		if (fundController.weeklyDay > 0)
		{
			
			NGUITools.SetActive(FristObj, false);
			NGUITools.SetActive(NoFristObj, true);
			NGUITools.SetActive(DimDay, true);
			
			NGUITools.SetActive(newDimDay, false);
			
			NGUITools.SetActive(newDimDay2, false);
			
			if (!fundController.isGetWeeklyToday)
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
		return ActivityType.Diamond_Weekly_Cared;
	}

	public void GetReward()
	{
		MusicManager.instance.Play(AudioConfig.UI_Award_BT,null);
		// The claim shares GetYueKa with the month card but passes id 100.
		FundAction.GetInstance().GetYueKa(100);
	}

	public void ToRurchase()
	{
		// Renewal is allowed at five or fewer days left; at six or more, tip 5809 shows instead.
		if (fundController.weeklyDay <= 5)
		{
			ChongZhiController.InitiatePurchase(100, string.Empty);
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
