/*
 * Shows the main arena screen. Init builds its buttons and popups, and Refresh redraws the fleets,
 * rival list, store, challenge count, cooldown and ranking from ArenaController. One confirm popup
 * (tipObj) serves three paid actions, and tipType records which request OnBuying sends; a second
 * popup (TipsBuy) confirms store purchases. FixedUpdate keeps the cooldown label ticking, and
 * Synchronous copies the ship-house team into the arena fleet and saves it. The static instance is
 * set in Start, so GetInstance returns null until then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaPanel :BasePanel
{
	private static ArenaPanel instance;
	public GameObject arenaStoreObj;
	public GameObject arenaEnemyFleetObj;
	public ArenaStoreItemGroup arenaStoreItemGroup;
	public ArenaPlayerItemGroup arenaPlayerItemGroup;
	public ArenaFleetItemGroup selfFleet;
	public ArenaFleetItemGroup enemyFleet;
	public UILabel labChallengeTime;
	public UILabel labChallengeCdTime;
	public UILabel selfRanking;
	public GameObject tipObj;
	public UILabel labTipContext;
	public GameObject darkButtonBuy;
	public GameObject timeObj;
	public GameObject changleTipObj;
	public GameObject TipsBuy;
	public GameObject rewardInfoObj;
	private UIItemListPool rewardPool = new UIItemListPool();

	private TipType tipType;
	private enum TipType : byte
	{
		BUY_TIME = 1,
		BUY_CD_TIME = 2,
		REFRESH_SHOP = 3
	}
	public static ArenaPanel GetInstance()
	{
		return instance;
	}
	
	private void Start()
	{
		instance = this;
		arenaStoreObj.SetActive(false);
		arenaEnemyFleetObj.SetActive(false);
		tipObj.SetActive(false);
		darkButtonBuy.SetActive (false);
		timeObj.SetActive (false);
		changleTipObj.SetActive (false);
	}
	
	private void FixedUpdate()
	{
		
		// Redraws the cooldown text on every physics step; once it reaches zero, it shows the
		// ready tip and hides the buy-cooldown area without waiting for a Refresh.
		if (arenaController.GetChallengeCdTime ().currentTime != 0)
		{
			labChallengeCdTime.text = TimeManager.TimeToStringMin((int)arenaController.GetChallengeCdTime().currentTime);
		}
		else
		{
			labChallengeCdTime.text = "00:00";
			changleTipObj.SetActive (true);
			timeObj.SetActive (false);
		}
	}
	
	public override IEnumerator Init()
	{
		// What the prefab held: the store, enemy fleet and tip text sit in their popups; the buttons.
		selfFleet.isSelfFleet = true;
		arenaStoreItemGroup.transform.parent = arenaStoreObj.transform;
		enemyFleet.transform.parent = arenaEnemyFleetObj.transform;
		labTipContext.transform.parent = tipObj.transform;
		// The purchase popup stays hidden until Buy opens it.
		TipsBuy.SetActive(false);
		Button(gameObject, "BtnStore").onClick = go => ShowAndHideArenaStore();
		Button(TipsBuy, "BtnBuy").onClick = go => OnBuy();
		Button(TipsBuy, "BtnCancelBuy").onClick = go => CancelBuy();
		Button(gameObject, "BtnRanking").onClick = go => ShowAndHideArenaRanking();
		Button(gameObject, "BtnRefreshPlayers").onClick = go => OnSeachPlayers();
		Button(gameObject, "BtnSynchronous").onClick = go => Synchronous();
		Button(gameObject, "BtnBuyTime").onClick = go => OnBuyingChangeTime();
		Button(timeObj, "BtnBuyCdTime").onClick = go => OnBuyingChangeCdTime();
		Button(arenaStoreObj, "BtnRefreshShop").onClick = go => OnRefreshShop();
		Button(tipObj, "BtnOk").onClick = go => OnBuying();
		Button(tipObj, "BtnCancel").onClick = go => OnCancel();
		rewardInfoObj.SetActive(false);
		rewardPool.Init(Config.ArenaRewardItem, 0, rewardInfoObj);
		Button(gameObject, "BtnReward").onClick = go => ShowRewardInfo();
		Button(rewardInfoObj, "BtnCloseReward").onClick = go => ClosedRewardInfo();
		Button(gameObject, "BtnBack").onClick = go => OnBack();
		// The groups are initialised after selfFleet.isSelfFleet is set, because a fleet group's
		// Init wires tap handlers only when isSelfFleet is true.
		selfFleet.Init();
		enemyFleet.Init();
		arenaPlayerItemGroup.Init();
		arenaStoreItemGroup.Init();
		yield return GameManager.GetInstance().StartCoroutine(base.Init());
	}

	/// <summary>
	/// Adds an empty child named after the button under parent and returns its event listener,
	/// whose onClick the caller assigns; every call adds a new child, so two calls with one name
	/// give two objects.
	/// </summary>
	public static UIEventListener Button(GameObject parent, string name)
	{
		GameObject button = NGUITools.AddChild(parent);
		button.name = name;
		return UIEventListener.Get(button);
	}

	public override IEnumerator Show ()
	{
		// Hides the player title bar before the base show runs.
		PlayerTitle.GetInstance ().HidePlayerTitle ();
		return base.Show ();
	}
	
	public override void Refresh()
	{
		selfFleet.Refresh();
		arenaPlayerItemGroup.Refresh();
		// The store and the enemy fleet are redrawn only while their popups are open, and the
		// store group is re-initialised on each such refresh.
		if(arenaStoreObj.activeSelf)
		{
			arenaStoreItemGroup.Init();
			arenaStoreItemGroup.Refresh();
		}
		if(arenaEnemyFleetObj.activeSelf)
		{
			enemyFleet.Refresh();
		}
		
		// t caches the challenge count for the colour and buy-button checks below.
		byte t = arenaController.GetChallengeTime();
		labChallengeTime.text = arenaController.GetChallengeTime() +"/5";
		
		if (t > 0)
		{
			// The cooldown label turns green while challenges remain and red at zero.
			labChallengeCdTime.color = Color.green;
		}
		else
		{
			labChallengeCdTime.color = Color.red;
		}
		
		if (arenaController.GetChallengeCdTime ().currentTime == 0)
		{
			timeObj.SetActive (false);
			changleTipObj.SetActive (true);
		}
		else
		{
			timeObj.SetActive (true);
			changleTipObj.SetActive (false);
		}
		
		if (t == 0)
		{
			darkButtonBuy.SetActive (false);
		}
		else
		{
			darkButtonBuy.SetActive(true);
		}
		
		
		selfRanking.text = GameManager.GetInstance().GetPlayer().arenaRanking.ToString();
		// The price text is filled only while the popup is open, so it shows the price that
		// arrives from ApplyChallegeTimeDiamond after OnBuyingChangeTime has raised the popup.
		if(tipObj.activeSelf)
		{
			labTipContext.text = TipInfo.ReplaceWildcard(Config.ConfigString[4020],"[ffff00]" + arenaController.challengeTimePrice.ToString() + "[-]");
		}
		// In the America area an event is sent once, the first time the ranking is 500 or better;
		// a PlayerPrefs flag stops it from repeating.
		if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
		{
			int t_500 = PlayerPrefs.GetInt("ranking500");
			if(GameManager.GetInstance().GetPlayer().arenaRanking <= 500&&t_500 == 0)
			{
				DraviTraGameSDK.toSendFBEventsList(9,0);
				PlayerPrefs.SetInt("ranking500",1);
			}
			
		}
		
		base.Refresh();
	}
	
	public void ShowAndHideArenaPlayerFleet ()
	{
		if( arenaEnemyFleetObj.activeSelf)
		{
			arenaEnemyFleetObj.SetActive(false);
		}
		else
		{
			arenaEnemyFleetObj.SetActive(true);
		}
	}
	
	public void ShowAndHideArenaRanking()
	{
		GameManager.GetInstance().StartCoroutine(ShowArenaRankingE());
	}
	
	public IEnumerator ShowArenaRankingE ()
	{
		// Waits for the rank panel to be created and sets its rank type before showing it, so it
		// opens on the arena ranking.
		yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.RankPanel,false));
		RankPanel rankPanel = PanelManager.GetInstance().GetPanel(Config.RankPanel) as RankPanel;
		rankPanel.curRankType = RankType.Arena;
		PanelManager.GetInstance().ShowPanel(Config.RankPanel,true);
	}
	
	public void ShowAndHideArenaStore()
	{
		// Opening the store also requests the arena shop list; closing it sends nothing.
		if( arenaStoreObj.activeSelf)
		{
			arenaStoreObj.SetActive(false);
		}
		else
		{
			ShopAction.GetInstance().ApplyShopList((byte)PlayerFactionType.Arena);
			arenaStoreObj.SetActive(true);
		}
	}
	
	public void OnSeachPlayers()
	{
		arenaController.ApplySeachPlayer();
	}
	
	public void OnBuyingChangeTime()
	{
		// Offered only when no challenges are left: the popup opens at once, and its price text
		// arrives later through Refresh.
		if(arenaController.GetChallengeTime() > 0)
		{
			return;
		}
		tipObj.SetActive(true);
		arenaController.ApplyChallegeTimeDiamond();
		tipType = TipType.BUY_TIME;
	}
	
	public void OnBuyingChangeCdTime()
	{
		// Does nothing when no cooldown is running; otherwise the popup text is built per area,
		// with the amount 50 written into the code instead of taken from a reply.
		if(arenaController.GetChallengeCdTime().currentTime == 0)
		{
			return;
		}
		tipType = TipType.BUY_CD_TIME;
		tipObj.SetActive(true);
		if(AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
		{
			labTipContext.text = 50 + Config.ConfigString[111] + Config.ConfigString[113];
		}
		else if( AccountControl.GetInstance().GetAreaType() == AreaType.America)
		{
			labTipContext.text = Config.ConfigString[111] +" [ffff00]" + 50 + "[-] "+ Config.ConfigString[113];
		}
		else
		{
			labTipContext.text =Config.ConfigString[111] + 50.ToString() + Config.ConfigString[113];
		}
	}
	
	public void OnRefreshShop()
	{
		// The text uses the shop handler's refreshShopCost.
		tipType = TipType.REFRESH_SHOP;
		tipObj.SetActive(true);
		if(AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
		{
			labTipContext.text = shopController.refreshShopCost +Config.ConfigString[116]; 
		}
		else
		{
			labTipContext.text =Config.ConfigString[111] +shopController.refreshShopCost +Config.ConfigString[116]; 
		}
	}
	
	public void OnBuying()
	{
		// Sends the request that tipType recorded when the popup opened, then closes the popup
		// whatever the type.
		switch(tipType)
		{
		case TipType.BUY_TIME:
			arenaController.ApplyBuyingChallegeTime();
			break;
		case TipType.BUY_CD_TIME:
			arenaController.ApplyBuyingChallengeCdTime();
			break;
		case TipType.REFRESH_SHOP:
			ShopAction.GetInstance().ApplyRefreshShop((byte)PlayerFactionType.Arena);
			break;
		}
		tipObj.SetActive(false);
	}
	
	public void OnCancel()
	{
		tipObj.SetActive(false);
	}
	
	public void ShowRewardInfo()
	{
		TipManager.GetInstance().ShowHelpTip(GameHelpType.ARENA);
		// The rewards by rank, from Data/arenaRankAward.
		rewardInfoObj.SetActive(true);
		rewardPool.Refresh(new List<ArenaRewardInfo>(ArenaPool.GetAllInfo().Values), "SetItemValue", string.Empty);
	}
	
	public void ClosedRewardInfo()
	{
		rewardInfoObj.SetActive(false);
	}
	
	// 返回
	public void OnBack()
	{
		PanelManager.GetInstance().ShowPreviousWindow();
	}
	
	private ArenaController arenaController
	{
		get
		{
			ArenaController arenaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
			return arenaController;
		}
	}
	
	private ShopController shopController
	{
		get
		{
			ShopController shopController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop) as ShopController;
			return shopController;
		}
	}

	public void Buy (ShopGoodsForPlayer goods)
	{
		// The goods are kept on the controller, and OnBuy reads them back from there when the
		// player confirms.
		arenaController.CurGoods = goods;
		TipsBuy.SetActive (true);
	}

	public void OnBuy ()
	{
		ShopAction.GetInstance ().BuyShopGoods ((byte)PlayerFactionType.Arena,arenaController.CurGoods.Pos,arenaController.CurGoods.id, 0);
		TipsBuy.SetActive (false);
	}

	public void CancelBuy ()
	{
		TipsBuy.SetActive (false);
	}

	public void Synchronous ()
	{
		// Copies the ship-house team into the arena fleet slot by slot, writing 0 for empty slots,
		// then saves the edited list. Only as many slots as the arena fleet already has are
		// copied. For example, a three-slot arena fleet and team ships 4, none and 9 give [4, 0,
		// 9].
		for(int i = 0; i < arenaController.selfWarshipIdList.Count; i++)
		{
			if(shipHouseController.WarShipTeam.TeamList[i].ship != null)
			{
				arenaController.selfWarshipIdList[i] = (ushort)shipHouseController.WarShipTeam.TeamList[i].ship.id;
			}
			else
			{
				arenaController.selfWarshipIdList[i] = (ushort)0;
			}
		}
		arenaController.ApplySaveSelfFleet();
	}

	private ShipHouseController shipHouseController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
		}
	}
}
