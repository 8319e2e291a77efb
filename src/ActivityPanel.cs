/*
 * Runs the activity screen. Init registers the static instance, wires the VIP gift tip and sets up
 * the pool of ActivityOpenItem entries for the Open or grow-up layout. Show resets the scroll
 * panel and asks the controller for all activity info. Refresh rebuilds the entry list for the
 * controller's current panel type, then shows the content group of the viewed activity. Groups are
 * loaded from resources on first request and cached, and clicks on entries arrive at
 * OnClickActivity, which stores the viewed type and refreshes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ActivityPanel : BasePanel
{
    public UIGrid grid;

    public GameObject activityParent;

	public Animation pageAni;

    public UIPanel panel;
	/// <summary>
	/// The activity whose content group is shown; while NULL, RefreshActivity only resets the
	/// toggles and leaves the groups as they are.
	/// </summary>
	private ActivityType viewActivityType = ActivityType.NULL;

    public ActivityController.ActivityPanelType panelType = ActivityController.ActivityPanelType.Open;

    /// <summary>
    /// Holds the ActivityOpenItem objects; Refresh passes each one its type byte through
    /// SetItemType.
    /// </summary>
    public UIItemListPool openItemListPool = new UIItemListPool();

    /// <summary>
    /// Cache filled by GetActivityItemGroup; because the lookup runs before any load, it holds at
    /// most one group per activity type.
    /// </summary>
    private List<AbsActivityItemGroup> activityItemGroupList = new List<AbsActivityItemGroup>();

    /// <summary>
    /// Local y of the clipped panel on Show for the Open layout; other layouts sit 28 lower.
    /// </summary>
    private const int PanelY = -88;
    private const int OffsetY = 0;


	public GameObject buyGiftTipObj;
	public UILabel labBuyTip;
	public UILabel labGiftPrice;

	private int selectVipLv = 0;

    /// <summary>
    /// Set in Init and not cleared in this class, so GetInstance returns null until the first Init
    /// has run.
    /// </summary>
    private static ActivityPanel instance = null;

    public static ActivityPanel GetInstance()
    {
        return instance;
    }

    public ChongZhiController chongZhiController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController;
        }
    }

    public VipController vipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.VIP) as VipController;
        }
    }

    public override IEnumerator Init()
    {
        instance = this;
        // The VIP gift tip holds its texts and buttons, as the prefab did.
        buyGiftTipObj.SetActive(false);
        labBuyTip.transform.parent = buyGiftTipObj.transform;
        labGiftPrice.transform.parent = buyGiftTipObj.transform;
        ArenaPanel.Button(buyGiftTipObj, "BtnBuyGift").onClick = go => OnBuyVipGift();
        ArenaPanel.Button(buyGiftTipObj, "BtnCloseGiftTip").onClick = go => OnCloseBuyGiftTip();
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
        // Groups already in the cache are initialised again; on a first Init the list is usually
        // empty.
        for( int i = 0 ; i < activityItemGroupList.Count ; ++ i )
        {
            activityItemGroupList[i].Init();
        }
        if (panelType == ActivityController.ActivityPanelType.Open)
        {
            // The prefab is chosen by this panel's own panelType, while Refresh chooses the list
            // by the controller's curActivityPanelType.
            openItemListPool.Init(Config.ActivityOpenItem, 1, grid.gameObject);
        }
        else
        {
            openItemListPool.Init(Config.ActivityGrowUpOpenItem, 1, grid.gameObject);
        }
    }

    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        grid.Reposition();

        // Four channels request the pay address on each Show; any other channel skips the request.
        if (AccountControl.Channel == ChannelType.Android_UC)
        {
            chongZhiController.ApplyPayIpAndPort();
        }
        else if (AccountControl.Channel == ChannelType.Android_360)
        {
            chongZhiController.ApplyPayIpAndPort();
        }
        else if (AccountControl.Channel == ChannelType.Android_Oppo)
        {
            chongZhiController.ApplyPayIpAndPort();
        }
        else if (AccountControl.Channel == ChannelType.App_Store)
        {
            chongZhiController.ApplyPayIpAndPort();
        }

        var pos = panel.transform.localPosition;
        if ( panelType == ActivityController.ActivityPanelType.Open )
        {
            pos.y = PanelY;
        }
        else
        {
            // Example: -88 minus 28 puts the grow-up layout at y = -116.
            pos.y = PanelY - 28;
        }
        panel.transform.localPosition = pos;

        // Resetting the clip offset together with the position puts the clipped view back at its
        // starting place on each Show.
        var clipOffset = panel.clipOffset;
        clipOffset.y = OffsetY;
        panel.clipOffset = clipOffset;
        activityController.ApplyAllActivityInfo();
        yield break;
    }


    public override void Refresh()
    {
        base.Refresh();
        // Stays null for any panel type not listed below and is handed to the pool as it is.
        List<byte> list = null;
        if(activityController.curActivityPanelType == ActivityController.ActivityPanelType.Open)
        {
            list = activityController.GetShowOpenActivityList();
        }
        else if(activityController.curActivityPanelType == ActivityController.ActivityPanelType.GrowUp)
        {
            list = activityController.GetOpenGrowUpActivityList();
        }
        else if(activityController.curActivityPanelType == ActivityController.ActivityPanelType.ZCG)
        {
            list = activityController.GetShowOpenZCGActivityList();
        }
        // Each entry receives one byte of the list through SetItemType, which is why
        // ActivityOpenItem unboxes a byte.
        openItemListPool.Refresh(list, "SetItemType", string.Empty);
        
        // Runs after the pool refresh so the toggles are set on the entries just filled.
        RefreshActivity();

        // Only active groups refresh here, so hidden groups stay stale until shown again.
        for( int i = 0 ; i < activityItemGroupList.Count ; ++ i )
        {
            if(activityItemGroupList[i].gameObject.activeSelf)
            {
                activityItemGroupList[i].Refresh();
            }
        }
    }

    public void SetViewActivityType(ActivityType type)
    {
        viewActivityType = type;
    }

    public void OnClickActivity( GameObject obj )
    {
        ActivityOpenItem item = obj.GetComponent<ActivityOpenItem>();
        // CAPTAIN_RECORD is gated by the open level of construction entry 32; below that level a
        // float tip shows the level and the viewed type stays unchanged.
        if(item.activityType == ActivityType.CAPTAIN_RECORD)
        {
            ConstructionOpenInfo openInfo = ConstructionPool.GetOpenInfo(32);
            if (GameManager.GetInstance().GetPlayer().level < openInfo.lv)
            {
                // Example: with openInfo.lv 20, "{LEVEL}" in the text becomes "20".
                string tip = Config.ConfigString[3529].Replace("{LEVEL}", openInfo.lv.ToString());
                TipManager.GetInstance().ShowFloatTip(tip);
                return;
            }
        }

        SetViewActivityType(item.activityType);
        if (item.activityType == ActivityType.FRUIT_MACHINE)
        {
            if(AccountControl.Channel != ChannelType.WP_Gfinder)
            {
                MusicManager.instance.Play(AudioConfig.Fruit_Machine, null);
            }
        }
        else if ( item.activityType == ActivityType.MONTH_CARD )
        {
        }
        else if (item.activityType == ActivityType.MONTH_CHECK)
        {
            ActivityAction.GetInstance().ApplyMonthInfo();
        }
        else if(item.activityType == ActivityType.Regression_SEVEN_DAY)
        {
            ActivityAction.GetInstance().ApplyRegression_SEVEN_DAYData();
        }
        else if (item.activityType == ActivityType.CAPTAIN_RECORD)
        {
            ActivityAction.GetInstance().ApplyCaptainRecordData();
        }
        // Re-fills the entries and then shows the group of the type just stored.
        Refresh();
    }

    public void RefreshActivity()
    {
        ActivityType activityType = ActivityType.NULL;
        activityType = viewActivityType;

        foreach( GameObject obj in openItemListPool.GetItemList() )
        {
            ActivityOpenItem item = obj.GetComponent<ActivityOpenItem>();
            UIToggle toggle = obj.GetComponent<UIToggle>();
            // Every entry whose type matches is toggled on and all others off, so two entries of
            // one type would both show as selected.
            if (activityType == item.activityType)
            {
                toggle.value = true;
            }
            else
            {
                toggle.value = false;
            }
        }

        if(activityType != ActivityType.NULL)
        {
            // Loads and caches the group on first use; it is refreshed here and, being active,
            // again by the loop in Refresh.
            AbsActivityItemGroup group = GetActivityItemGroup(activityType);
            NGUITools.SetActive(group.gameObject, true);
            group.Refresh();
            for( int i = 0 ; i < activityItemGroupList.Count ; ++ i )
            {
                if(activityItemGroupList[i] != group)
                {
                    NGUITools.SetActive(activityItemGroupList[i].gameObject, false);
                }
            }
        }
    }

    public void ShowProvider(List<string> idList)
    {
        for (int i = 0; i < activityItemGroupList.Count; ++i)
        {
            AbsActivityItemGroup group = activityItemGroupList[i];
            // Only YueKaItemGroup instances take the provider list; if that group has not been
            // loaded yet, nothing receives it.
            if (group != null && group is YueKaItemGroup)
            {
                YueKaItemGroup yueKaGroup = group as YueKaItemGroup;
                yueKaGroup.ShowProvider(idList);
            }
        }
    }

    public void OnApplyOpenBox()
    {
        // Loads the box group if it is not cached yet; the as-cast yields null if the loaded
        // component is not a BoxItemGroup.
        BoxItemGroup boxGroup = GetActivityItemGroup(ActivityType.OPEN_BOXES) as BoxItemGroup;
        boxGroup.OnApplyOpenBox();
    }

    public GameObject GetActivityOpenItem(ActivityType type)
    {
        List<GameObject> list = openItemListPool.GetItemList();
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].GetComponent<ActivityOpenItem>().activityType == type)
            {
                return list[i];
            }
        }
        return null;
    }

    public AbsActivityItemGroup GetActivityItemGroup(ActivityType type)
    {
        for( int i = 0 ; i < activityItemGroupList.Count ; ++ i )
        {
            if(activityItemGroupList[i].GetActivityType() == type)
            {
                return activityItemGroupList[i];
            }
        }
        // The resource name is built from the numeric type; example: a type byte of 5 loads
        // "Activity/5Activity" under the component item path.
        byte actType = (byte)type;
		GameObject obj = Resources.Load(Config.ComponentItemPath + "Activity/" + actType + "Activity") as GameObject;
        // A new group is parented to activityParent and initialised once here before it is cached.
        GameObject groupObj = NGUITools.AddChild(activityParent, obj);
        AbsActivityItemGroup group = groupObj.GetComponent<AbsActivityItemGroup>();
        group.Init();
        activityItemGroupList.Add(group);
        return group;
    }


    /// <summary>
    /// selectVipLv keeps the level for OnBuyVipGift; example: vipLv 3 puts "VIP3" in place of
    /// "{VIP}".
    /// </summary>
    public void OnShowBuyGiftTip(int vipLv,int giftPrice)
    {
        buyGiftTipObj.SetActive(true);
		labBuyTip.text =  Config.ConfigString[2055].Replace("{VIP}", "VIP" + vipLv);
		labGiftPrice.text = giftPrice.ToString();
		selectVipLv = vipLv;
    }

    public void OnCloseBuyGiftTip()
    {
        buyGiftTipObj.SetActive(false);
    }

	public void OnBuyVipGift()
	{
		buyGiftTipObj.SetActive(false);
		// The tip is closed first, then the level kept by OnShowBuyGiftTip is sent as a byte.
		vipController.ApplyBuyVipGift((byte)selectVipLv);
	}

	/// <summary>
	/// Starts with two null slots.
	/// </summary>
	public List<GameObject> GuideBtn_list = new List<GameObject> { null, null };
}
