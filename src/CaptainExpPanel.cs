/*
 * Lets the player spend the backpack's current experience-book item on a captain of a chosen
 * nation. The nation toggles pick a country, and RefreshCheck fills a shared officer list with
 * that nation's officers. Refresh then pushes that list into the pooled grid, along with the
 * book's icon and count. The scroll panel's starting position is recorded once, after
 * initialization, and restored when the panel is shown or a toggle changes. CaptainIcon, declared
 * alongside, draws one captain portrait with its border, nation, rank and star widgets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CaptainExpPanel : BasePanel
{
	private UIItemListPool itemListPool = new UIItemListPool();
	/// <summary>
	/// Officers of the selected nation, rebuilt by CheckList and read by Refresh, so RefreshCheck
	/// must run before Refresh for the grid to match the toggles.
	/// </summary>
	private List<Officer> tmpList = new List<Officer>();
	public UIGrid grid;

	public UIToggle toggleUS;
	public UIToggle toggleUK;
	public UIToggle toggleGer;
	public UIToggle toggleJap;
	public UIToggle toggleRus;

	public GameObject parent;

	public UIIcon icon;
	public UILabel labItemCount;

	private PropertyTextItem propertyTextItem;

	public UIPanel panel;
	/// <summary>
	/// Panel position and clip offset captured at the end of Init; ReSetPanelPos writes them back
	/// so the list returns to its starting scroll position.
	/// </summary>
	private Vector3 panelPos;
	private Vector2 panelOff;

	private OfficerHandler captainController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
		}
	}

	private BackpackController backpackController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
		}
	}

	public override IEnumerator Init()
	{
		// Pools CaptainExpItem rows under the grid, starting with 10; the loop then marks every
		// row, inactive ones included, as a captain-upgrade item and routes its click to
		// OnSelectCaptain.
		itemListPool.Init(Config.CaptainExpItem, 10, grid.gameObject);
		foreach (CaptainExpItem item in grid.GetComponentsInChildren<CaptainExpItem>(true))
		{ item.itemType = ExpItemType.CaptainUpgrate; UIEventListener.Get(item.gameObject).onClick = delegate { item.OnSelectCaptain(); }; }
		// America is the default tab; the change handlers are only added after this assignment.
		toggleUS.value = true;
		foreach (UIToggle t in new UIToggle[] { toggleUS, toggleUK, toggleGer, toggleJap, toggleRus }) EventDelegate.Add(t.onChange, OnCheckToggle);

		yield return GameManager.GetInstance ().StartCoroutine (base.Init ());
		// Recorded only after base.Init has finished, so the saved values reflect the layout after
		// initialization.
		panelPos = new Vector3(panel.transform.localPosition.x, panel.transform.localPosition.y, panel.transform.localPosition.z);
		panelOff = new Vector2(panel.clipOffset.x, panel.clipOffset.y);
		yield break;
	}

	public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        ReSetPanelPos();
		RefreshCheck();
		yield break;
	}

	public override void Refresh()
	{
		base.Refresh();

        // The panel works only while the backpack's current item is an experience book; otherwise
        // it closes back to the backpack and skips the rest.
        if (backpackController.CurData.GetPropType() != PropType.EXP_BOOK)
        {
            OnClose();
            return;
        }
		icon.SetIcon(backpackController.CurData.GetInfo());
		// Shown as "x" plus the stack size, e.g. 12 books gives "x12".
		labItemCount.text = "x" + backpackController.CurData.num;

        itemListPool.Refresh(tmpList);

        grid.Reposition();

        // Clears the handler's level-up flag once the list has been redrawn.
        if (captainController.upgradeLevel)
        {
            captainController.upgradeLevel = false;
        }

        // The Russian tab is visible only in the Russian area.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            toggleRus.gameObject.SetActive(true);
        }
        else
        {
            toggleRus.gameObject.SetActive(false);
        }

	}

    public void ReSetPanelPos()
    {
        panel.transform.localPosition = new Vector3(panelPos.x, panelPos.y, panelPos.z);
        panel.clipOffset = new Vector2(panelOff.x, panelOff.y);
    }

	/// <summary>
	/// Handles a change on any nation toggle: resets the scroll, rebuilds the nation list, then
	/// redraws.
	/// </summary>
	public void OnCheckToggle()
	{
        ReSetPanelPos();
		RefreshCheck();
		Refresh();
	}

	/// <summary>
	/// Checks the toggles in a fixed order and uses the first one that is on; if none is on,
	/// tmpList keeps its previous contents.
	/// </summary>
	public void RefreshCheck()
	{
		if(toggleUS.value)
		{
			CheckList(CaptainCountry.America);
		}
		else if(toggleUK.value)
		{
			CheckList(CaptainCountry.England);
		}
		else if(toggleGer.value)
		{
			CheckList(CaptainCountry.Germany);
		}
		else if(toggleJap.value)
		{
			CheckList(CaptainCountry.Jeapan);
		}
        else if(toggleRus.value)
        {
            CheckList(CaptainCountry.Russ);
        }
	}

	public void OnClose()
	{
        // DestroyImmediate removes the child at once, so childCount drops each pass and the loop
        // ends; a deferred Destroy would leave childCount unchanged within this loop.
        while (parent.transform.childCount > 0)
        {
            NGUITools.DestroyImmediate(parent.transform.GetChild(0).gameObject);
        }

		PanelManager.GetInstance().ShowPanel(Config.BackpackPanel);
	}

	private void CheckList(CaptainCountry country)
	{
		tmpList.Clear();
		List<Officer> officerList = captainController.GetOfficerList();
		foreach(Officer o in officerList)
		{
			// Compares the officer's nationality with the enum's integer value.
			if(o.officerInfo.nationality == (int)country)
			{
				tmpList.Add(o);
			}
		}
		// Ordered by Officer's own default comparison.
		tmpList.Sort();
	}


}

public class CaptainIcon : MonoBehaviour
{
    public UIIcon HeadIcon;    //头像
    public UIIcon CountryIcon; //国家
    public UISprite bg;    //背景
    public bool IsChangeSize = false;    //是否要变大小
    public GameObject NoCaptain;
    public UISprite sprQuality;

    public GameObject lightBorder;

    public UIIcon captainRankIcon;
    public List<GameObject> starList; 

    private OfficerInfo info;

    /// <summary>
    /// With null info the widgets are blanked and the head, nation and rank icons, stars and glow
    /// are hidden. width and height go to the icons only when at least one of them is non-zero.
    /// </summary>
    public void SetValue(OfficerInfo t_Info,byte promoteLv = 0, byte rankLv = 0, int width = 0, int height = 0)
    {
        //根据是否存在该军长初始化装备界面信息
        if (t_Info != null)
        {
            if (NoCaptain != null)
            {
                NoCaptain.SetActive(false);
            }
            info = t_Info;
            
            if (bg != null) bg.spriteName = Config.GetBorderSpriteName(info.quality, true);
            if (sprQuality != null) sprQuality.spriteName = info.GetQualitySpriteName();
            if (HeadIcon != null) 
            {
                HeadIcon.gameObject.SetActive(true);
                HeadIcon.isChangeSize = IsChangeSize;
            }
            if (CountryIcon != null) 
            {
                CountryIcon.gameObject.SetActive(true);
                CountryIcon.isChangeSize = IsChangeSize;
            }
            
            if (width != 0 || height != 0)
            {
                HeadIcon.SetIcon(info, width, height);
                CountryIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(info), width, height);
            }
            else
            {
                HeadIcon.SetIcon(info);
                CountryIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(info));
            }

            if (lightBorder)
            {
                // Extra glow border only for quality 5.
                if (info.quality == 5)
                {
                    lightBorder.SetActive(true);
                }
                else
                {
                    lightBorder.SetActive(false);
                }
            }

            if (captainRankIcon != null)
            {
                // Rank icon only for quality 4 and above, looked up by rankLv and famousQuality.
                if (t_Info.quality > 3)
                {
                    captainRankIcon.gameObject.SetActive(true);
                    captainRankIcon.SetIcon(Config.CaptainRankPath + OfficerPool.GetCaptainRankInfo(rankLv, t_Info.famousQuality).icon);
                }
                else
                {
                    captainRankIcon.gameObject.SetActive(false);
                }
            }

             
            // Lights the first promoteLv stars; e.g. promoteLv 2 with five stars shows stars 0 and
            // 1 and hides 2 to 4.
            for (int i = 0; i < starList.Count; ++i )
            {
                if (i < promoteLv )
                {
                    starList[i].SetActive(true );
                }
                else
                {
                    starList[i].SetActive(false);
                }
            }
        }
        else    //不存在该军长初始化设为空白
        {
            if (bg != null) bg.spriteName = string.Empty;
			if (sprQuality != null) sprQuality.spriteName = string.Empty;
            if (NoCaptain != null)
            {
                NoCaptain.SetActive(true);
            }

            if (HeadIcon != null) HeadIcon.gameObject.SetActive(false);
            if (CountryIcon != null) CountryIcon.gameObject.SetActive(false);
			if(captainRankIcon != null) captainRankIcon.gameObject.SetActive(false);
            if (lightBorder)
            {
                lightBorder.SetActive(false);
            }
            for (int i = 0; i < starList.Count; ++i)
            {
                starList[i].SetActive(false);
            }
        }

    }
}
