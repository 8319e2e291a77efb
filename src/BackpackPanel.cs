/*
 * Drives the backpack screen. Tabs filter the controller's items by client type, a pooled grid
 * shows them, and a detail area shows the selected item with use, sell and compose buttons. Init
 * wires up the tabs and buttons, builds the pool and picks a first selection. Refresh redraws the
 * current tab, the detail area and the currency labels. The selection lives in the controller's
 * CurData and the tab in CurWindows, so the cells and the panel read the same state.
 * RefreshCurItem must run after any change to CurData or to item counts, because it also replaces
 * a selection that no longer exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackpackPanel : BasePanel
{
	/// <summary>
	/// Count passed to the item pool's Init.
	/// </summary>
	private const int MaxItem = 100;
	
	private static BackpackPanel instance;

	public UIGrid BackpackGrid;
	public List<UIToggle> ToggleList;
	
	public GameObject FunWindows;	
	public UILabel Label_Name, Label_Count, Label_Info, Label_Text;
	public GameObject Btn_Use, Btn_Sale, Btn_Compose;
	
	public UIIcon Icon;
	public UILabel label_pic, label_compose;

	public GameObject Panel_Backpack;
	
	public  UISprite border;
	
	public UILabel label_Dia,label_Gold,label_Color,label_Iron,label_Oil,label_Part;
		
	private UIItemListPool itemListPool = new UIItemListPool();

	private BackpackController backpackControler
	{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
		}
	}

	private CurrencyController currencyController
	{
		get{
			return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
		}
	}	

	public static BackpackPanel GetInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<BackpackPanel>();
		}
		return instance;
	}
	
	private ActivityController activityController
	{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
		}
	}
	
	private Player player
	{
		get
		{
			return GameManager.GetInstance().GetPlayer();
		}
	}
	
	private void Start()
	{
		// Unity sets the instance on Start; before that GetInstance looks the panel up in the scene.
		instance = this;
	}

	private void OnEnable()
	{

	}


	public override IEnumerator Init()
	{
		// The i-th toggle gets the i-th type. Extra toggles get the last type and are hidden: with
		// five toggles the fifth is typed Clip and inactive.
		BackPackDataType[] tabs = { BackPackDataType.Item, BackPackDataType.Resoure, BackPackDataType.Part, BackPackDataType.Clip };
		for (int i = 0; i < ToggleList.Count; i++)
		{
			GameObject tab = ToggleList[i].gameObject;
			(tab.GetComponent<BackpackToggleItem>() ?? tab.AddComponent<BackpackToggleItem>()).type = tabs[Mathf.Min(i, tabs.Length - 1)];
			UIEventListener.Get(tab).onClick = OnClickToggle;
			tab.SetActive(i < tabs.Length);
		}
		// Adds components the later code needs when the prefab lacks them. OnClickToggle resets
		// the draggable panel, and RefreshCurItem switches the sale button's collider on and off.
		if (!Panel_Backpack.GetComponent<UIDraggablePanel>()) Panel_Backpack.AddComponent<UIDraggablePanel>();
		if (!Btn_Sale.GetComponent<BoxCollider>()) Btn_Sale.AddComponent<BoxCollider>();
		UIEventListener.Get(Btn_Use).onClick = go => OnUse();
		UIEventListener.Get(Btn_Sale).onClick = go => OnSale();
		itemListPool.Init(Config.BackpackItem, MaxItem, BackpackGrid.gameObject);
		// Preselects the first entry of the whole list, whatever its tab. OnRefesh picks from the
		// tab only when this leaves CurData null.
		if (backpackControler.DataList.Count > 0)
		{
			backpackControler.CurData = backpackControler.DataList[0];
		}
		else
		{
			backpackControler.CurData = null;
		}
		OnRefesh(BackPackDataType.Item);
		yield break;
	}


	public override IEnumerator Show()
	{
		PlayerTitle.GetInstance().ShowPlayerTitle(false);
		yield break;
	}
	
	public override void Refresh()
	{
		base.Refresh();
		OnRefesh(backpackControler.CurWindows);
		RefreshCurItem();
		
		// Currency amounts are shortened with Currency.ToChineseK.
		label_Dia.text = Currency.ToChineseK(player.Diamond);
		label_Color.text = Currency.ToChineseK(player.ColorMetal);
		label_Gold.text = Currency.ToChineseK(player.gold);
		label_Iron.text = Currency.ToChineseK(player.Iron);
		label_Oil.text = Currency.ToChineseK(player.Oil);
		label_Part.text = Currency.ToChineseK(player.PartsSpare);
	}
	
	/// <summary>
	/// Turns on only the toggle whose type matches and takes the tab's first item only when nothing
	/// is selected. It then updates the detail area and the grid, and records the tab in CurWindows
	/// last. Because of that order, a reselection inside RefreshCurItem here still reads the
	/// previous tab.
	/// </summary>
	private void OnRefesh(BackPackDataType type)
	{

		List<BackpackData> list = backpackControler.GetItemList(type);
		foreach(UIToggle toggle in ToggleList)
		{
			// Every toggle needs a BackpackToggleItem, which Init adds.
			if (toggle.GetComponent<BackpackToggleItem>().type == type)
			{
				toggle.value = true;
				
				if (backpackControler.CurData == null && list.Count > 0)
				{
					backpackControler.CurData = list[0];
				}
			}
			else
			{
				toggle.value = false;
			}
		}
		
		RefreshCurItem();
		RefreshItemList(list);
		
		backpackControler.CurWindows = type;
	}
	
	public void OnClickToggle(GameObject obj)
	{
		// Unlike OnRefesh, a tab click always moves the selection to the tab's first item when the
		// tab has any. An empty tab keeps the old CurData. The scroll position is reset first.
		BackPackDataType type = obj.GetComponent<BackpackToggleItem>().type;
		
		Panel_Backpack.GetComponent<UIDraggablePanel>().ResetPosition();
		
		List<BackpackData> list = backpackControler.GetItemList(type);
		if (list.Count>0)
		{
			backpackControler.CurData = list[0];
			RefreshCurItem();
		}
		
		MusicManager.instance.Play(AudioConfig.UI_SelletCheck,null);
		
		OnRefesh(type);
	}
	
	public void ClickOnItem(BackpackData curData)
	{
		// Called by BackpackItem. After the selection is stored, every active cell checks its
		// highlight again.
		backpackControler.CurData = curData;
		RefreshCurItem();
		
		MusicManager.instance.Play(AudioConfig.UI_SelletCheck,null);
		
		foreach (GameObject go in itemListPool.GetItemList())
		{
			if(go!=null && go.activeSelf == true)
			{
				BackpackItem bi = go.GetComponent<BackpackItem>();
				if(bi!=null)
				{
					bi.ClickOne();
				}
			}
		}
	}

	
	/// <summary>
	/// Checks CurData against the controller first. If its id is gone or its count is zero or less,
	/// it is replaced by the first item of CurWindows, or by null when that tab is empty. It then
	/// fills or clears the detail area, and finally chooses which action buttons show.
	/// </summary>
	private void RefreshCurItem()
	{
		if (backpackControler.CurData != null)
		{
			border.spriteName = Config.GetQualityForSpriteName(backpackControler.CurData.GetInfo().quality);
			// Looks the id up again instead of trusting CurData, because Sell or RemoveItem may
			// have dropped the entry while the panel still held the record.
			if (backpackControler.GetData(backpackControler.CurData.id) == null || backpackControler.GetData(backpackControler.CurData.id).num <= 0)
			{
				List<BackpackData> list = backpackControler.GetItemList(backpackControler.CurWindows);
				if (list != null && list.Count > 0)
				{
					backpackControler.CurData = list[0];
				}
				else
				{
					backpackControler.CurData = null;
				}
			}
		}
		if (backpackControler.CurData != null)
		{
			Label_Name.text = backpackControler.CurData.GetInfo().name;
			Label_Count.text = backpackControler.CurData.num.ToString();
			Label_Info.text = backpackControler.CurData.GetInfo().getDescription;
			// Descriptions store line breaks as a backslash followed by n, and these are turned
			// into real newlines.
			Label_Text.text = backpackControler.CurData.GetInfo().description.Replace("\\n","\n");
			Icon.gameObject.SetActive(true);
			Icon.SetIcon(Config.PropIconPath + backpackControler.CurData.GetInfo().icon,68,68);
			// Only the America area shortens prices with ToChineseK; other areas show the plain
			// number.
			if(AccountControl.GetInstance().GetAreaType() == AreaType.America)
			{
				label_pic.text = Currency.ToChineseK(backpackControler.CurData.GetInfo().sellCurrencyNum).ToString();
			}
			else
			{
				label_pic.text = backpackControler.CurData.GetInfo().sellCurrencyNum.ToString();
			}
			
			
			// The compose price comes from the item this one composes into. When there is none,
			// the label is left unchanged.
			BackpackInfo info = ItemPool.GetComposeItemId(backpackControler.CurData.id);
			if(info != null)
			{
				if(AccountControl.GetInstance().GetAreaType() == AreaType.America)
				{
					label_compose.text = Currency.ToChineseK(info.composeGoldNum).ToString();
				}
				else
				{
					label_compose.text = info.composeGoldNum.ToString();
				}
			}
			
			Btn_Sale.GetComponent<BoxCollider>().enabled = true;
			Btn_Sale.gameObject.SetActive(false);
			// Deactivating and then reactivating the button runs its OnDisable and OnEnable
			// handlers again after the collider change.
			Btn_Sale.gameObject.SetActive(true);
		}
		else
		{
			if(FunWindows.activeSelf == true)
			{
				if(this.GetComponent<Animation>()){
					// With nothing selected and the function window open, the BackpackClickOn clip
					// plays backwards from its end.
					this.GetComponent<Animation>()["BackpackClickOn"].time = this.GetComponent<Animation>()["BackpackClickOn"].length;
					this.GetComponent<Animation>()["BackpackClickOn"].speed = -1f;
					this.GetComponent<Animation>().Play();
				}
			}
			Label_Name.text = string.Empty;
			Label_Count.text = string.Empty;
			Label_Info.text = string.Empty;
			Label_Text.text = string.Empty;
			Icon.gameObject.SetActive(false);
			label_pic.text = string.Empty;
			label_compose.text = string.Empty;
			Btn_Use.SetActive(false);
			Btn_Compose.SetActive(false);
			
			Btn_Sale.GetComponent<BoxCollider>().enabled = false;
			Btn_Sale.gameObject.SetActive(false);
			Btn_Sale.gameObject.SetActive(true);
		}

		//使用
		if (backpackControler.CurData != null && backpackControler.CurData.GetInfo().use == 1)
		{
			Btn_Use.SetActive(true);
			Btn_Compose.SetActive(false);
		}
		else
		{
			Btn_Use.SetActive(false);
			
			// For items that cannot be used, clips always show Compose and parts show it only
			// below quality 4: a quality 3 part shows it, a quality 4 part does not.
			if (backpackControler.CurData != null && backpackControler.CurData.GetInfo().clientTypeId == BackPackDataType.Clip)
			{
				//图纸、碎片直接合成
				Btn_Compose.SetActive(true);
			}
			else if(backpackControler.CurData != null && backpackControler.CurData.GetInfo().clientTypeId == BackPackDataType.Part && backpackControler.CurData.GetInfo().quality < 4)
            {
				Btn_Compose.SetActive(true);
			}
			else
            {
				Btn_Compose.SetActive(false);
			}
		}
	}
	
	
	public void OnSale()
	{
		// true selects sell mode; OnUse passes false to get the use-count dialog.
		TipManager.GetInstance().ShowSellAndUsePropTip(true,false,0);
	}
	
	/// <summary>
	/// Chooses a use path by prop type, in this order: exp books open the captain panel, random
	/// boxes that need another item open the box dialog, and blueprints show the ship whose info id
	/// is the item's effect. New-player packs go straight to UseItem, stacks above 10 open a
	/// quantity dialog, and anything else goes straight to UseItem. CurData is expected to be set,
	/// because Btn_Use is hidden when nothing is selected.
	/// </summary>
	private void OnUse()
	{
		//如果是经验书，就弹出经验面板使用
		if (backpackControler.CurData.GetPropType() == PropType.EXP_BOOK)
		{
			PanelManager.GetInstance().ShowPanel(Config.CaptainExpPanel,true,false);
		}
		else if(backpackControler.CurData.GetPropType() == PropType.RANDOM_BOX && backpackControler.CurData.GetInfo().needItemId != 0)
		{
			GameManager.GetInstance().StartCoroutine(activityController.ShowOpenBox());
		}
		else if (backpackControler.CurData.GetPropType() == PropType.BLUE_MAP)
		{
			ShipFactoryController sfController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
			WarshipInfo wInfo = WarshipPool.GetWarshipInfo(backpackControler.CurData.GetInfo().effect);
			GameManager.GetInstance().StartCoroutine(sfController.ShowShipBlueMap(wInfo));
		}
		//打开新手礼包时不能多选，直接使用
		else if (backpackControler.CurData.GetPropType() == PropType.NEW_BAG)
        {
            BackpackAction.GetInstance().UseItem(backpackControler.CurData.id, 0);
		}
		//当道具数量大于宝箱阈值 出现使用数量弹框
		else if (backpackControler.CurData.num > 10)
		{
			TipManager.GetInstance().ShowSellAndUsePropTip(false,false,0);
		}
		else
		{
			BackpackAction.GetInstance().UseItem(backpackControler.CurData.id, 0);
		}
	}
	
	private void OnCompose()
	{
		//合成道具
		BackpackInfo info = ItemPool.GetComposeItemId(backpackControler.CurData.id);
		if(info != null)
		{
			// The gold is charged through the currency controller before the compose request. The
			// panel's gameObject and the name of ComposeByDim are passed along with it.
			if(currencyController.UseCurrency(Currency.CURRENCY_TYPE.GOLD,info.composeGoldNum,gameObject,"ComposeByDim"))
			{
				BackpackAction.GetInstance().ComposeItem(info.id, 0);	
			}
		}
		else
		{
			TipManager.GetInstance().ShowTip(TipType.TISHICANJIACANCON);
		}
		
	}

	/// <summary>
	/// Sends the same compose request as OnCompose, with 1 instead of 0 as the second argument and
	/// no gold charge here.
	/// </summary>
	public void ComposeByDim()
	{
		BackpackInfo info = ItemPool.GetComposeItemId(backpackControler.CurData.id);
		if(info != null)
		{
			BackpackAction.GetInstance().ComposeItem(info.id,1);
		}
	}
	
	private void ReturnBack()
	{
		PanelManager.GetInstance().ShowPanel(Config.PlayerPanel,false,false);
	}
	
	
	public void RefreshItemList(List<BackpackData> dataList)
	{
		// The pool is given SetItemValue as the method to call on each cell, and Reposition then
		// lays out the grid.
		itemListPool.Refresh(dataList, "SetItemValue", string.Empty);
		BackpackGrid.Reposition();
	}
}
