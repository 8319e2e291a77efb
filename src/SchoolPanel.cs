/*
 * Shows the academy panel. It has recruit tier items built from the handler's lit-tier data, grids
 * of captains and sailors just recruited, the free diamond count and an animated chance bar. Init
 * wires each tier's buttons once, and Refresh redraws everything from the SchoolHandler state. An
 * automatic gold recruit chains through AnimationFinish: each finished animation sends the next
 * request while both the running flag and the auto toggle are on. Closing the panel or turning the
 * toggle off ends the chain. The static instance lets handler coroutines reach the open panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The academy: recruit tiers for captains, the sailors recruited, and the recruit results.
/// With the auto toggle on, a recruit click keeps recruiting each time the result animation ends.
/// </summary>
public class SchoolPanel : BasePanel
{
    private static SchoolPanel instance;
    public CaptainRecordItemGroup captainRecordItemGroup;
    public GameObject captainObj;
    public GameObject sailorObj;
    public List<CaptainLightenItem> lightenItemList = new List<CaptainLightenItem>();
    public UIGrid recruitedCaptainGrid;
    public UIGrid recruitedSailorGrid;
    public UIToggle autoToggle;
    public AddCaptainTip addCaptainTip;
    public UILabel labFreeNum;
    public CaptainSliderAni sliderAni;
    private UIItemListPool captainItemPool = new UIItemListPool();
    private UIItemListPool sailorItemPool = new UIItemListPool();
    /// <summary>
    /// True from StartRecruitCaptain until the chain stops in AnimationFinish or OnClose.
    /// </summary>
    private bool isAutoRecruiting;
    private byte autoRecruitType;

    private SchoolHandler schoolHandler
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler; }
    }

    private SailorController sailorController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; }
    }

    public static SchoolPanel GetInstance()
    {
        return instance;
    }

    public override IEnumerator Init()
    {
        // Set first, so GetInstance works as soon as Init runs.
        instance = this;
        captainItemPool.Init(Config.CaptainRecruitedItem, 1, recruitedCaptainGrid.gameObject);
        sailorItemPool.Init(Config.SailorRecruitedItem, 1, recruitedSailorGrid.gameObject);
        addCaptainTip.gameObject.SetActive(false);
        UIEventListener.Get(addCaptainTip.recruitButton).onClick = delegate { addCaptainTip.OnRecruitCaptain(); };
        captainRecordItemGroup.Init();
        ArenaPanel.Button(gameObject, "BtnClose").onClick = go => OnClose();
        for (int i = 0; i < lightenItemList.Count; i++)
        {
            CaptainLightenItem item = lightenItemList[i];
            // Copied into per-iteration locals, so each delegate keeps its own tier and item
            // instead of the loop's final values.
            int tier = i;
            item.lightenType = (LightenRecruitType)tier;
            // The special tier: one and ten diamond recruits, and the gold recruit while it is lit.
            if (item.lightenType == LightenRecruitType.SPECIAL)
            {
                UIEventListener.Get(item.recruitButton).onClick = delegate { item.OnSpecialRecruitOne(); };
                UIEventListener.Get(item.buttonSpecial).onClick = delegate { item.OnSpecialRecruitTen(); };
                UIEventListener.Get(item.lightButton).onClick = delegate { item.OnSpecialRecruitGold(); };
                continue;
            }
            // Index 0 is the primary recruit, 1 the middle one, and any other non-special index
            // the advanced one. The same action goes on both buttons.
            UIEventListener.VoidDelegate recruit = delegate { if (tier == 0) item.OnPrimaryRecruit(); else if (tier == 1) item.OnMiddleRecruit(); else item.OnAdvancedRecruit(); };
            UIEventListener.Get(item.recruitButton).onClick = recruit;
            UIEventListener.Get(item.lightButton).onClick = recruit;
        }
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        List<CaptainLightenData> lighten = schoolHandler.GetLightenDataList();
        for (int i = 0; i < lightenItemList.Count; i++)
        {
            // As many tiers as the server sent.
            lightenItemList[i].gameObject.SetActive(i < lighten.Count);
            // Hidden items beyond the data are also cleared, so stale tier data does not remain on
            // them.
            if (i < lighten.Count)
                lightenItemList[i].SetItemValue(lighten[i]);
            else
                lightenItemList[i].SetItemValueNull();
        }
        captainRecordItemGroup.Refresh();
        captainItemPool.Refresh(schoolHandler.GetAcademyCaptainList());
        recruitedCaptainGrid.Reposition();
        sailorItemPool.Refresh(schoolHandler.GetEmployedSailorList());
        recruitedSailorGrid.Reposition();
        labFreeNum.text = schoolHandler.dimFreeNum.ToString();
        // For example, a value of 45 sets the bar to 0.45.
        sliderAni.SetValue(schoolHandler.NowSliderValue / 100f);
    }

    public void OnCheckCaptains()
    {
        schoolHandler.manageOfficer = OfficialPosition.Captain;
        captainObj.SetActive(true);
        sailorObj.SetActive(false);
        Refresh();
    }

    public void OnCheckSailors()
    {
        schoolHandler.manageOfficer = OfficialPosition.Sailor;
        sailorObj.SetActive(true);
        captainObj.SetActive(false);
        Refresh();
    }

    /// <summary>
    /// Opens on the diamond (special) recruit tier.
    /// </summary>
    public void ShowSpecialRecruit()
    {
        OnCheckCaptains();
        // The last tier with both an item and data. With 4 items and 3 tiers of data, item 2 is
        // shown.
        int last = Mathf.Min(lightenItemList.Count, schoolHandler.GetLightenDataList().Count) - 1;
        if (last >= 0)
            lightenItemList[last].gameObject.SetActive(true);
    }

    public void ShowDetail(Officer captain)
    {
        if (captain == null)
            return;
        schoolHandler.curCaptain = captain;
        addCaptainTip.gameObject.SetActive(true);
        addCaptainTip.SetCaptain(captain);
    }

    public void ShowSailorDetials()
    {
        if (sailorController.currentSelectSailor != null)
            TipManager.GetInstance().ShowAddSailorTip(sailorController.currentSelectSailor);
    }

    public bool CheckAutoState()
    {
        // A panel without a toggle never auto-recruits.
        return autoToggle != null && autoToggle.value;
    }

    /// <summary>
    /// Starts the automatic gold recruit: one recruit now, the next when its animation ends.
    /// </summary>
    public void StartRecruitCaptain()
    {
        isAutoRecruiting = true;
        // The automatic chain always uses recruit type 0.
        autoRecruitType = 0;
        schoolHandler.ApplySpecialRecruit(autoRecruitType);
    }

    /// <summary>
    /// End of the recruit animation: the next automatic recruit, or stop when auto is off.
    /// </summary>
    public void AnimationFinish()
    {
        // The chance bar rolls once the recruit animation has ended.
        sliderAni.Begain();
        // Both the running flag and the toggle must be on. Turning the toggle off during an
        // animation ends the chain here.
        if (isAutoRecruiting && CheckAutoState())
            schoolHandler.ApplySpecialRecruit(autoRecruitType);
        else
            isAutoRecruiting = false;
        Refresh();
    }

    public void OnClose()
    {
        // Clearing the flag first means an animation that ends after closing sends no further
        // recruit.
        isAutoRecruiting = false;
        ReturnBack();
    }

    public override void Destory()
    {
        // The static is cleared only if it still points at this panel, so a newer instance is not
        // lost.
        if (instance == this)
            instance = null;
        base.Destory();
    }
}
