/*
 * Shows the current limited-time events as a row of buttons, the cards of the selected event, and,
 * for some event types, a sub-view of its own. Show requests the event list, puts the scroll view
 * back at its starting position and asks for any extra server data the current type needs. Refresh
 * rebuilds the buttons from the controller's type list and then calls RefreshLimitActivityItem.
 * That method settles the current type, fills the card grid and shows the matching sub-view. The
 * selected type and the event data live on the LIMIT_ACTIVITY controller, which every access
 * fetches again through GameManager. LimitButtonGroup fills a second button grid from the same
 * list and sizes its background to fit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LimitActivityPanel : BasePanel
{
	/// <summary>
	/// Set in Start, so GetInstance returns null until a panel has started, and the most recently
	/// started panel replaces any earlier one.
	/// </summary>
	private static LimitActivityPanel instance;
	public UIGrid grid;
	public UIGrid activityGrid;
	public UIPanel activityPanel;
	public GameObject arrowObj;

	public UILabel timeLabel;
	public UIIcon BgTexture;
	public GameObject activityParent;

	private int viewIndex;
	/// <summary>
	/// One sub-view per event type, matched by GetActivityType; GetActivityItemGroup adds new ones
	/// on demand and returns the first match.
	/// </summary>
	private List<AbsActivityItemGroup> activityItemGroupList = new List<AbsActivityItemGroup>();

	/// <summary>
	/// Buttons still active after SetItemValue; rebuilt on every Refresh, and
	/// RefreshLimitActivityItem does nothing while it is empty.
	/// </summary>
	private List<GameObject> openItemList = new List<GameObject>();

	private UIItemListPool itemListPool = new UIItemListPool();
	/// <summary>
	/// Show and ReSetPos write this y value and OffsetY to restore the scroll view's starting
	/// position.
	/// </summary>
	private const int PanelY = -45;
	private const int OffsetY = 0;
	private UIItemListPool activityPool = new UIItemListPool();


	//春节活动图片
	public UILabel normalLabel;
	public UILabel springLabel;
	public UILabel springTimeLabel;
	public UILabel happyLabel;
	public UILabel labRechageDay;

	public static LimitActivityPanel GetInstance()
	{
		return instance;
	}

	void Start()
	{
		instance = this;
	}

	/// <summary>
	/// The limit shop group is added only when the list is empty, so a second Init does not add a
	/// duplicate; every group already in the list then gets its Init.
	/// </summary>
	public override IEnumerator Init()
	{
		itemListPool.Init (Config.LimitActivityButtonItem, 8, grid.gameObject);
		activityPool.Init (Config.LimitActivityItem, 4, activityGrid.gameObject);
		// The limited shop's sub-view, which the panel's prefab held as a child.
		if (activityItemGroupList.Count == 0)
			activityItemGroupList.Add (NGUITools.AddChild (activityParent, Resources.Load<GameObject> ("LimitShopActivityItemGroup")).GetComponent<AbsActivityItemGroup> ());
		ArenaPanel.Button (gameObject, "BtnClose").onClick = go => OnClose ();

		for (int i = 0; i < activityItemGroupList.Count; i++)
		{
			activityItemGroupList[i].Init ();
		}

		yield break;
	}
		
	/// <summary>
	/// Disabling SpringPanel stops any spring movement still running, so it cannot pull the panel
	/// away from the position Show sets.
	/// </summary>
	public void OnEnable()
	{
		SpringPanel tSPringPanel = activityPanel.GetComponent<SpringPanel> ();
		if (tSPringPanel != null) {
			tSPringPanel.enabled = false;
		}
	}

	public override IEnumerator Show()
	{
		// Requests the event list; ApplyExtraData asks for extra data only for event types that
		// need their own server request.
		limitActivityController.ApplyLimitActivityList ();

		//初始化位置
		Vector3 tPos = activityPanel.transform.localPosition;
		// In an NGUI scroll view, scrolling moves the panel and shifts the clip offset by the
		// opposite amount, so both are reset together to keep the clipped area aligned with the
		// content.
		tPos.y = PanelY;
		activityPanel.transform.localPosition = tPos;
		Vector2 tOffsetPos = activityPanel.clipOffset;
		tOffsetPos.y = OffsetY;
		activityPanel.clipOffset = tOffsetPos;

		//打开特殊界面
		ApplyExtraData (limitActivityController.GetLimitActivityData ((byte)limitActivityController.currentLimitActivityType));
		yield break;
	}

	/// <summary>
	/// Asks for the extra server data that some event types need; other types need none.
	/// </summary>
	void ApplyExtraData (LimitActivityData tLimitActivityData)
	{
		// Types not listed here need no extra request; Top_up_Ranking goes through the ranking
		// action instead of LimitActivityAction.
		if (tLimitActivityData != null) {
			if (tLimitActivityData.activityType == (byte)ActivityType.LIMIT_SHOP_DISCOUNT) {
				LimitActivityAction.GetInstance ().ApplyLimitShip ();
			} else if (tLimitActivityData.activityType == (byte)ActivityType.PURCHASE_LOTTERY) {
				LimitActivityAction.GetInstance ().ApplyPurchaseLottery ();
			} else if (tLimitActivityData.activityType == (byte)ActivityType.VIP_DAY_GIFT) {
				LimitActivityAction.GetInstance ().ApplyVipDayGift ();
			} else if (tLimitActivityData.activityType == (byte)ActivityType.VIP_WEEK_GIFT) {
				LimitActivityAction.GetInstance ().ApplyVipWeekGift ();
			} else if (tLimitActivityData.activityType == (byte)ActivityType.RECHARGE_REBATE) {
				LimitActivityAction.GetInstance ().ApplyRechargeRebate();
			} else if (tLimitActivityData.activityType == (byte)ActivityType.SPRING_FESTIVAL) {
				LimitActivityAction.GetInstance().ApplyRefreshSpringFestival();
			}else if (tLimitActivityData.activityType == (byte)ActivityType.SCORE_SHOP) {
				LimitActivityAction.GetInstance ().ApplyScoreShop ();
			}else if (tLimitActivityData.activityType == (byte)ActivityType.Top_up_Ranking) {
				StoredValueRankingAction.f_instance.GetStoreValueRankingData ();
			}
		}
	}

	/// <summary>
	/// Does the same reset as Show, for callers outside the show sequence.
	/// </summary>
	public void ReSetPos()
	{
		//初始化位置
		Vector3 tPos = activityPanel.transform.localPosition;
		tPos.y = PanelY;
		activityPanel.transform.localPosition = tPos;
		Vector2 tOffsetPos = activityPanel.clipOffset;
		tOffsetPos.y = OffsetY;
		activityPanel.clipOffset = tOffsetPos;
	}

	public override void Refresh()
	{
		base.Refresh();

		openItemList.Clear ();
		List<LimitActivityData> tLimitActivityTypeList = limitActivityController.GetLimitActivityTypeList ();
		// One pooled button per entry in the type list; SetItemValue may hide a button, and hidden
		// buttons are left out of openItemList.
		List<GameObject> tItemList = itemListPool.Refresh (tLimitActivityTypeList.Count);
		for(int i=0 ;i<tLimitActivityTypeList.Count; i++)
		{
			tItemList [i].GetComponent<LimitActivityButtonItem> ().SetItemValue (tLimitActivityTypeList[i]);
			if (tItemList [i].activeSelf) {
				openItemList.Add (tItemList [i]);
			}
		}
		// Runs after every button has been set, so the layout uses the final active state.
		grid.Reposition ();
		RefreshLimitActivityItem ();
	}

	/// <summary>
	/// Refreshes the countdowns every frame from the current type's leftTime. The cast to int drops
	/// the fraction, so 59.9 seconds shows as 59. The text from ConfigString[3532] is used when
	/// there is no data, no leftTime, or no time left.
	/// </summary>
	void Update()
	{
		if (timeLabel) {
			LimitActivityData limitActivityData = limitActivityController.GetLimitActivityData ((byte)limitActivityController.currentLimitActivityType);
			if (limitActivityData != null && limitActivityData.leftTime != null && limitActivityData.leftTime.currentTimeByDouble>0)
				timeLabel.text = TimeManager.TimeToString ((int)limitActivityData.leftTime.currentTimeByDouble);
			else
				timeLabel.text = Config.ConfigString [3532];
		}

		if (springTimeLabel) {
			LimitActivityData limitActivityData = limitActivityController.GetLimitActivityData ((byte)limitActivityController.currentLimitActivityType);
			if (limitActivityData != null && limitActivityData.leftTime != null && limitActivityData.leftTime.currentTimeByDouble > 0)
				springTimeLabel.text = TimeManager.TimeToString ((int)limitActivityData.leftTime.currentTimeByDouble);
			else
				springTimeLabel.text = Config.ConfigString [3532];
		}

	}

	public void RefreshLimitActivityItem()
	{
		if (openItemList.Count == 0)
			return;
		
		// When no type is selected or the selected type has no data, the first entry of the type
		// list becomes current and its extra data is requested. openItemList is non-empty only if
		// the last Refresh saw at least one entry.
		if (limitActivityController.currentLimitActivityType == ActivityType.None || limitActivityController.GetLimitActivityData ((byte)limitActivityController.currentLimitActivityType) == null) {
			limitActivityController.currentLimitActivityType = (ActivityType)limitActivityController.GetLimitActivityTypeList () [0].activityType;
			ApplyExtraData (limitActivityController.GetLimitActivityData ((byte)limitActivityController.currentLimitActivityType));
		}

		LimitActivityData limitActivityData = limitActivityController.GetLimitActivityData ((byte)limitActivityController.currentLimitActivityType);
		// Every entry sharing this type id gets its own card, with its index in the list.
		List<LimitActivityData> tLimitActivityDataList = limitActivityController.GetActivityDataByTypeId (limitActivityData.activityType);
		List<GameObject> tItemList = activityPool.Refresh (tLimitActivityDataList.Count);

		// Only continuous recharge shows the recharge-day line, with {DAY} replaced by the
		// controller's rechargeDay.
		if (limitActivityData.activityType == (byte)ActivityType.CONTINUOUS_RECHARGE) {
			labRechageDay.text = Config.ConfigString [3655].Replace ("{DAY}", limitActivityController.rechargeDay+"");
		}else{
			labRechageDay.text = string.Empty;
		}
		for(int i=0 ;i<tLimitActivityDataList.Count; i++)
		{
			tItemList [i].GetComponent<LimitActivityItem> ().SetIndex (i);
			tItemList [i].GetComponent<LimitActivityItem> ().SetItemValue (tLimitActivityDataList[i]);
		}

		// The arrow appears only when there is more than one card: 2 cards show it, 1 hides it.
		if (tLimitActivityDataList.Count > 1) {
			arrowObj.SetActive (true);
		} else {
			arrowObj.SetActive (false);
		}

		// These types have a sub-view of their own: it is shown and refreshed and every other
		// group is hidden. For any other type all groups are hidden and only the cards remain.
		if (limitActivityController.currentLimitActivityType == ActivityType.HONG_BAO 
			|| limitActivityController.currentLimitActivityType == ActivityType.FRUIT_MACHINE 
			|| limitActivityController.currentLimitActivityType == ActivityType.GUANKA_DOUBLE_ITEM 
			|| limitActivityController.currentLimitActivityType == ActivityType.GUANKA_DOUBLE_GOLD 
			|| limitActivityController.currentLimitActivityType == ActivityType.CLIMBING_DOUBLE_GOLD 
			|| limitActivityController.currentLimitActivityType == ActivityType.PURCHASE_LOTTERY 
			|| limitActivityController.currentLimitActivityType == ActivityType.LIMIT_SHOP_DISCOUNT
			|| limitActivityController.currentLimitActivityType == ActivityType.ENERGY_HALVED
			|| limitActivityController.currentLimitActivityType == ActivityType.RECRUIT_HALVED
			|| limitActivityController.currentLimitActivityType == ActivityType.VIP_DAY_GIFT
			|| limitActivityController.currentLimitActivityType == ActivityType.VIP_WEEK_GIFT  
			|| limitActivityController.currentLimitActivityType == ActivityType.RECRUIT_SHIP_HALVED
			|| limitActivityController.currentLimitActivityType == ActivityType.RECRUIT_SAILOR_HALVED
			|| limitActivityController.currentLimitActivityType == ActivityType.SCORE_SHOP 
			|| limitActivityController.currentLimitActivityType == ActivityType.RECHARGE_REBATE
			|| limitActivityController.currentLimitActivityType == ActivityType.SPRING_FESTIVAL
			|| limitActivityController.currentLimitActivityType == ActivityType.Top_up_Ranking) {
			AbsActivityItemGroup tAbsActivityItemGroup = GetActivityItemGroup (limitActivityController.currentLimitActivityType);
			NGUITools.SetActive (tAbsActivityItemGroup.gameObject, true);
			tAbsActivityItemGroup.Refresh ();
			for(int i=0 ;i<activityItemGroupList.Count;i++)
			{
				if (activityItemGroupList [i] != tAbsActivityItemGroup) {
					NGUITools.SetActive (activityItemGroupList [i].gameObject, false);
				}
			}
		} 
		else {
			for(int i=0 ;i<activityItemGroupList.Count;i++)
			{
				NGUITools.SetActive (activityItemGroupList [i].gameObject, false);
			}
		}

		// Refreshes each group that is still active, which includes the group just refreshed
		// above.
		for(int i=0 ;i<activityItemGroupList.Count;i++)
		{
			if(activityItemGroupList [i].gameObject.activeSelf){
				activityItemGroupList [i].Refresh ();
			}
		}
		activityGrid.Reposition ();

		// Sets the countdown at once instead of waiting for the next Update.
		if (timeLabel) {
			timeLabel.text = TimeManager.TimeToString ((int)limitActivityData.leftTime.currentTimeByDouble);
		}
		if (springTimeLabel) {
			springTimeLabel.text = TimeManager.TimeToString ((int)limitActivityData.leftTime.currentTimeByDouble);
		}
		if (BgTexture) {
			// The background name is the event's icon plus "1", so an icon "x" loads
			// Config.ActivityIconPath + "x1".
			string tBgName = limitActivityData.icon + "1";
			BgTexture.SetIcon(Config.ActivityIconPath + tBgName, -1, -1, -1, -1, -1);
		}

		// The festival labels switched on by IsFestival stay visible only while the current type
		// is SPRING_FESTIVAL.
		if (limitActivityController.currentLimitActivityType != ActivityType.SPRING_FESTIVAL) {
			CloseFestival();
		}
	}

	#region 界面事件相应
	/// <summary>
	/// Stops any running spring movement before going back to the previous window.
	/// </summary>
	public void OnClose()
	{
		SpringPanel tSPringPanel = activityPanel.GetComponent<SpringPanel> ();
		if (tSPringPanel != null) {
			tSPringPanel.enabled = false;
		}
		PanelManager.GetInstance().ShowPreviousWindow();
	}	

	public override void ReturnBack()
	{
		base.ReturnBack();
		SpringPanel tSPringPanel = activityPanel.GetComponent<SpringPanel> ();
		if (tSPringPanel != null) {
			tSPringPanel.enabled = false;
		}
	}

	#endregion

	/// <summary>
	/// Returns the first group whose GetActivityType matches. Otherwise it loads a prefab named
	/// after the type's numeric value: a type value of 5 loads ComponentItemPath +
	/// "Activity/5Activity". The new group is initialised and added to the list, so later lookups
	/// find it.
	/// </summary>
	public AbsActivityItemGroup GetActivityItemGroup(ActivityType type)
	{
		foreach(AbsActivityItemGroup a in activityItemGroupList)
		{
			if(a.GetActivityType() == type)
			{
				return a;
			}
		}

		byte tActivityType=(byte) type;
		GameObject tPrefab = Resources.Load(Config.ComponentItemPath + "Activity/"+tActivityType+"Activity")as GameObject;
		GameObject tObj = NGUITools.AddChild (activityParent,tPrefab);
		AbsActivityItemGroup script = tObj.GetComponent<AbsActivityItemGroup>();
		script.Init ();
		activityItemGroupList.Add (script);
		return script;
	}

	/// <summary>
	/// The result is an as-cast, so it is null when the handler is of another type.
	/// </summary>
	private LimitActivityController limitActivityController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
		}
	}

	/// <summary>
	/// Type 0 leaves the labels as they are. Any other value swaps the normal time labels for the
	/// festival ones. Only values 1 to 19 set the greeting, from ConfigString[7007 + type], so type
	/// 3 reads entry 7010; other values keep its previous text.
	/// </summary>
	public void IsFestival(byte festivalType)
	{
		if (festivalType == 0)
			return;

		normalLabel.gameObject.SetActive (false);
		timeLabel.gameObject.SetActive (false);
		springLabel.gameObject.SetActive (true);
		springTimeLabel.gameObject.SetActive (true);
		happyLabel.gameObject.SetActive (true);

		if (festivalType >= 1 && festivalType <= 19) {
			happyLabel.text = Config.ConfigString [7007 + festivalType];
		}
	}

	/// <summary>
	/// Reverses IsFestival: shows the normal labels and hides the three festival labels.
	/// </summary>
	public void CloseFestival()
	{
		normalLabel.gameObject.SetActive (true);
		timeLabel.gameObject.SetActive (true);
		springLabel.gameObject.SetActive (false);
		springTimeLabel.gameObject.SetActive (false);
		happyLabel.gameObject.SetActive (false);
	}
}

/// <summary>
/// Shows a compact strip of event buttons taken from the controller's type list, with a background
/// stretched to fit.
/// </summary>
public class LimitButtonGroup:MonoBehaviour
{
	public UIGrid grid;
	public UISprite bgSprite;
	private UIItemListPool itemListPool = new UIItemListPool();

	public void Init()
	{
		itemListPool.Init (Config.LimitActivityButtonItem,1,grid.gameObject);
	}

	public void Refresh()
	{
		itemListPool.Refresh (limitActivityController.GetLimitActivityTypeList (), "SetItemValue", string.Empty);
		// Takes the width of the grid's widget bounds before Reposition and adds 150, so content
		// 400 wide gives a background 550 wide.
		bgSprite.width = (int)NGUIMath.CalculateRelativeWidgetBounds (grid.transform).size.x + 150;
		grid.Reposition ();
	}

	private LimitActivityController limitActivityController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
		}
	}
}
