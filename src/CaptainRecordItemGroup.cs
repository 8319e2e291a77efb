/*
 * Captain recruit panel. Refresh fills the cost and count labels from the controller's
 * captainRecordData, fills the officer list and sets isInit, after which Update shows the refresh
 * countdown each frame. When the countdown reaches zero, Update clears isInit and requests fresh
 * data once. Refresh and the diamond recruits send requests only after CurrencyController accepts
 * the charge; the gold recruit checks the remaining count and the player's gold itself. ShowResult
 * reveals multi-piece results one by one in the draw-ten panel, and ClosePanel stops that reveal
 * and rewinds the tips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CaptainRecordItemGroup : AbsActivityItemGroup
{
	
	public UILabel labTime;
	public UILabel labPrice;
	public UILabel labCostGold;
	public UILabel labCostDiamond;
	public UILabel labCostDiamond_Ten;
	public UILabel labGoldRecruitNum;
	public UILabel labPage;
	
	/// <summary>
	/// Gates the countdown in Update: false until the first Refresh, and false again after expiry
	/// until the next Refresh.
	/// </summary>
	private bool isInit = false;
	public GameObject drawTenPannel;
	public GameObject labObj;
	public GameObject shenHeObj;
	private UIItemListPool itemListPool = new UIItemListPool();
 	
	void Start()
	{		
	}
	
	void Update()
	{
		if(isInit)
		{
			// Remaining seconds, truncated to int for display.
			if(activityController.captainRefreshTime.currentTimeByDouble > 0)
				labTime.text = TimeManager.ToStringTime((int)activityController.captainRefreshTime.currentTimeByDouble);
			else
			{
				// Cleared before the request so it isn't sent again every frame while waiting for
				// the reply.
				isInit = false;
				ActivityAction.GetInstance().ApplyCaptainRecordData();
			}
		}
	}

	public override void Init()
	{
		// The pool starts with a single officer row.
		itemListPool.Init(Config.CaptainItem, 1, grid.gameObject);
		ArenaPanel.Button(gameObject, "btnRefresh").onClick = go => OnRefreshCaptain();
		ArenaPanel.Button(gameObject, "btnGoldRecruit").onClick = go => OnGoldRecruit();
		ArenaPanel.Button(gameObject, "btnDiamondRecruit").onClick = go => OnDiamondRecruit();
		ArenaPanel.Button(gameObject, "btnDiamondRecruitTen").onClick = go => OnDiamondRecruit_Ten();
		ArenaPanel.Button(drawTenPannel, "btnClose").onClick = go => ClosePanel();
		// What the prefab held: each result tip hidden, with its turn animation, which ClosePanel rewinds.
		foreach (AddCaptainPieceTip t in tip) { t.gameObject.AddComponent<Animation>(); t.gameObject.SetActive(false); }
		drawTenPannel.SetActive(false);
	}

	public override void Refresh()
	{
		// 审核模式
		if( AccountControl.isExamineMode ) {
			labObj.SetActive(false);
			shenHeObj.SetActive(true);
		}
		else {
			labObj.SetActive(true);
			shenHeObj.SetActive(false);
		}
		CaptainRecordData captainRecordData = activityController.captainRecordData;
		labPrice.text = captainRecordData.refreshPrice.ToString();
		labCostGold.text = Config.ConfigString[188] + " x" + captainRecordData.goldRecruitPrice;
		labCostDiamond.text = Config.ConfigString[628] + " x" + captainRecordData.diamondRecruitPrice;
		labCostDiamond_Ten.text = Config.ConfigString[628] + " x" + captainRecordData.diamondRecruitPrice_Ten;
		// The {A} and {B} placeholders take the numbers; e.g. minPiece 1 and maxPiece 3 put 1 in
		// {A} and 3 in {B}.
		labGoldRecruitNum.text = Config.ConfigString[3620].Replace("{A}", captainRecordData.goldRecruitNum.ToString());
		labPage.text = Config.ConfigString[3618].Replace("{A}", captainRecordData.minPiece.ToString()).Replace("{B}", captainRecordData.maxPiece.ToString());
		itemListPool.Refresh(captainRecordData.GetOfficerList(), "SetItemValue");
		isInit = true;
	}
	
	public override ActivityType GetActivityType()
	{
		return ActivityType.CAPTAIN_RECORD;
	}
	
	public void OnRefreshCaptain()
	{
		// The refresh request is sent only when UseCurrency returns true.
		if(currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, activityController.captainRecordData.refreshPrice))
		{
			ActivityAction.GetInstance().ApplyRefreshCaptainRecord();
		}
	}
	
	public void OnGoldRecruit()
	{
		// The gold path skips UseCurrency: it checks that gold recruits remain, then compares the
		// player's gold with the price, and shows a different tip for each failure.
		if(activityController.captainRecordData.goldRecruitNum>0)
		{
			if(GameManager.GetInstance().GetPlayer().gold >= activityController.captainRecordData.goldRecruitPrice)
				ActivityAction.GetInstance().ApplyRecruitCaptain(0);
			else
				TipManager.GetInstance().ShowTip(12002);
		}
		else
			TipManager.GetInstance().ShowTip(16029);
	}

	public void OnDiamondRecruit()
	{
		if(currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, activityController.captainRecordData.diamondRecruitPrice))
		{
			// Mode 1 is sent here, 0 for the gold recruit and 2 for the ten-draw.
			ActivityAction.GetInstance().ApplyRecruitCaptain(1);
		}
	}

	public void OnDiamondRecruit_Ten()
	{
		if(currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, activityController.captainRecordData.diamondRecruitPrice_Ten))
		{
			ActivityAction.GetInstance().ApplyRecruitCaptain(2);
		}
	}


	private CurrencyController currencyController {
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
	}

	/// <summary>
	/// ShowResultE indexes this list by result position, so it needs at least as many tips as there
	/// are results.
	/// </summary>
	public List<AddCaptainPieceTip> tip = new List<AddCaptainPieceTip>();
    
	public void ShowResult(List<CaptainPieceData> dataList)
	{
		// Started by name, so ClosePanel can stop it with StopCoroutine using the same name.
		StartCoroutine("ShowResultE", dataList);
	}
	
	public IEnumerator ShowResultE(List<CaptainPieceData> dataList)
	{
		// A single result shows nothing here; only lists longer than one open the draw-ten panel.
		if (dataList.Count > 1)
		{
			drawTenPannel.SetActive(true); //10连抽
			
			int i = 0;
			while( i < dataList.Count )
			{
				MusicManager.instance.Play(AudioConfig.turnTen,null);
                tip[i].gameObject.SetActive(true);
                tip[i].Refresh(dataList[i], dataList[i].pieceCount);

              		
               // 0.2 s between reveals; ten results take about 2 s.
               yield return new WaitForSeconds(0.2f);
			   i++;
			} 
			isAnima = false;
		}
	}
	
	bool isAnima;
	public void ClosePanel()
	{
		// Stopped first, so the coroutine can't show another tip after they are hidden.
		StopCoroutine("ShowResultE");
		for(int i=0;i<tip.Count;i++)
		{
			Animation ani = tip[i].gameObject.GetComponent<Animation>();
			// Rewinds the "TurnTenAni" clip to its start so the next reveal plays from the
			// beginning; the Animation needs that clip.
			ani["TurnTenAni"].time = 0;
			tip[i].gameObject.SetActive(false);
		}
		drawTenPannel.SetActive(false);
		return;
	}
}
