/*
 * Shows the player's sailors as a paged list, four per page, filtered by sailor type, post type,
 * and whether each sailor is on a ship or free. Init wires the buttons and the filter toggles, and
 * any toggle change runs OnCheckToggle. That rebuilds tmpSailorList through CheckFit, recomputes
 * the page count and calls Refresh. Refresh sorts the filtered list, slices the current page,
 * fills pooled item views and updates the page label and detail views. The page buttons move
 * viewIndex, then run a coroutine that plays a start clip, refreshes, and plays an end clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 所有船员Panel
/// </summary>
public class AllSailorsItemGroup : MonoBehaviour {
    /// <summary>
    /// Sailors per page; the page slicing in Refresh and the page counts in OnCheckToggle and
    /// CheckFit all multiply or divide by this value.
    /// </summary>
    const int pageCellNum = 4;
    public UIGrid grid;
    public UIToggle toggleS;//所有船员
    public UIToggle toggleA;
    public UIToggle toggleB;
    public UIToggle toggleC;
    public UIToggle toggleD;
    public UILabel labPage;
    public Animation pageAni;
    /// <summary>
    /// Refreshed on every Refresh, unlike sailorDetail below, which is refreshed only while its
    /// object is active and is opened by ShowSailorDetail.
    /// </summary>
    public SailorDetailItem sailorDetailItem;
    public GameObject filterObj;
    public SailorDetailItem sailorDetail;
    public UIToggle toggleInOffice;
    public UIToggle toggleFree;
    /// <summary>
    /// Set only through SetChooseSailorPostType and passed with chooseSailorType to
    /// GetFitSailorList in CheckFit.
    /// </summary>
    SailorPostType chooseSailorPostType;

    private UIItemListPool sailorItemListPool = new UIItemListPool();
    private SailorType chooseSailorType = SailorType.GUNNER;
    /// <summary>
    /// Holds the sailors that pass the current filters; CheckFit clears and refills it, and Refresh
    /// takes page slices from it.
    /// </summary>
    private List<SailorData> tmpSailorList = new List<SailorData>();
    /// <summary>
    /// Zero-based; CheckFit clamps it to totalPage - 1, and to 0 when there are no pages.
    /// </summary>
    private int viewIndex = 0;// 当前的页码
    private int totalPage = 0;// 总页数
    /// <summary>
    /// Makes only the first Refresh fill the pool through the coroutine; later refreshes fill it
    /// synchronously.
    /// </summary>
    private bool isFristRefresh = true;

    /// <summary>
    /// Builds a new list on each access, taking the ShiphouseSailorItem component from each pooled
    /// object in pool order.
    /// </summary>
    public List<ShiphouseSailorItem> sailorItemList
    {
        get
        {
            List<ShiphouseSailorItem> list = new List<ShiphouseSailorItem>();
            for (int i = 0; i < sailorItemListPool.GetItemList().Count; i++)
	        {
                list.Add(sailorItemListPool.GetItemList()[i].GetComponent<ShiphouseSailorItem>());
	        }
            return list;
        }
    }
    private GuideController guideController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        }
    }

    /// <summary>
    /// Must run before any Refresh, because it sets up the item pool under the grid and hooks all
    /// buttons by child name.
    /// </summary>
    public void Init()
    {
        sailorItemListPool.Init(Config.ShiphouseSailorItem, 1, grid.gameObject);
        ArenaPanel.Button(gameObject, "btnFilter").onClick = go => OnFilter();
        ArenaPanel.Button(gameObject, "btnRecruitSailor").onClick = go => RecruitNewSailor();
        ArenaPanel.Button(gameObject, "btnPageUp").onClick = go => PageUp();
        ArenaPanel.Button(gameObject, "btnPageDown").onClick = go => PageDown();
        ArenaPanel.Button(gameObject, "btnClose").onClick = go => OnClose();
        ArenaPanel.Button(gameObject, "btnSailorDetail").onClick = go => ShowSailorDetail();
        // With both state toggles on, IsCheckState accepts every sailor, whether on a ship or
        // free.
        toggleInOffice.value = toggleFree.value = true;
        // Grade toggles and state toggles alike route through OnCheckToggle, so any filter change
        // refilters, recounts pages and redraws.
        foreach (UIToggle t in new UIToggle[] { toggleS, toggleA, toggleB, toggleC, toggleD, toggleInOffice, toggleFree }) EventDelegate.Add(t.onChange, OnCheckToggle);
        filterObj.SetActive(false);
    }

    /// <summary>
    /// Refilters, sorts, and shows page viewIndex of the result.
    /// </summary>
    public void Refresh()
    {
        if (null == tmpSailorList)
            CheckFit();
        CheckFit();
        // Sorting SailorData depends on the controller's sailorSortState, so the state is switched
        // to SHIP_HOUSE only around this Sort.
        sailorController.sailorSortState = SailorSortState.SHIP_HOUSE;
        tmpSailorList.Sort(); //30-jianchuan内部是按品质排序的
        sailorController.sailorSortState = SailorSortState.SCHOOL; //恢复港口招募时排序状态

        //获得当前页的船员列表
        int viewCount = pageCellNum;
        // Example: with 10 sailors on page 2, 2*4+4 = 12 is not below 10, so viewCount = 10 - 8 =
        // 2; on page 0, 4 < 10 gives a full 4.
        if (viewIndex * pageCellNum + viewCount < tmpSailorList.Count)
            viewCount = pageCellNum;
        else
            viewCount = tmpSailorList.Count - viewIndex * pageCellNum;
        List<SailorData> sailorDataList = tmpSailorList.GetRange(viewIndex * pageCellNum, viewCount);//截取tmp中从viewIndex * pageCellNum开始的viewCount条数据，然后存储在sailorDataList中

        // Only the first fill runs as a coroutine; later ones complete before the grid is
        // repositioned below.
        if (isFristRefresh)
        {//第一次异步
            isFristRefresh = false;
            StartCoroutine(sailorItemListPool.RefreshAsyn((List<SailorData>)sailorDataList, "SetItemValue", string.Empty));
        }
        else
        {//后面同步
            sailorItemListPool.Refresh((System.Collections.IList)sailorDataList, "SetItemValue", string.Empty);
        }
        // Points entry 23 of the ship house panel's guide button list at the first visible item's
        // button.
        ShipHousePanel.instance.GuideBtn_list[23] = sailorItemList[0].GetComponent<ShiphouseSailorItem>().buttonShangRen;//更新按钮
        //更新页码
        labPage.text = (totalPage == 0 ? 0 : viewIndex + 1) +  " / " + totalPage;//labPage：船员总页数        
        // Repositions after the items are filled, so the grid lays out the new page.
        grid.Reposition();

        //更新详细
        sailorDetailItem.Refresh();
        if (sailorDetail.gameObject.activeSelf)
            sailorDetail.Refresh();
    }

    /// <summary>
    /// 设置查询类型并刷新
    /// </summary>
    public void SetChooseSailorPostType(SailorType sailorType, SailorPostType sailorPostType)
    {
        // Refresh runs CheckFit with the new criteria, so the filtered list and page count follow
        // this choice.
        this.chooseSailorType = sailorType;
        this.chooseSailorPostType = sailorPostType;
        this.Refresh();
    }

    /// <summary>
    /// Page count is a ceiling division: 9 sailors gives 9 % 4 = 1, so 9 / 4 + 1 = 3 pages; 8
    /// sailors gives exactly 2.
    /// </summary>
    public void OnCheckToggle() 
    {
        CheckFit();

        if (tmpSailorList.Count % pageCellNum > 0)
            totalPage = tmpSailorList.Count / pageCellNum + 1;
        else
            totalPage = tmpSailorList.Count / pageCellNum;
        Refresh();
    }

    /// <summary>
    /// 获取符合查询条件的船员
    /// </summary>
    public void CheckFit()
    {
        // Clears first, so the list always reflects only the current criteria and toggles.
        tmpSailorList.Clear();

        List<SailorData> list = sailorController.GetFitSailorList(chooseSailorType, chooseSailorPostType);
        for (int i = 0; i < list.Count; i++)
        {
            if (IsCheckState(list[i]))
                tmpSailorList.Add(list[i]);
        }
        if (tmpSailorList.Count % pageCellNum > 0)
            totalPage = tmpSailorList.Count / pageCellNum + 1;
        else
            totalPage = tmpSailorList.Count / pageCellNum;
        // Keeps the page valid after filtering shrinks the list. With 0 sailors, totalPage is 0,
        // so viewIndex first becomes -1 and is then reset to 0.
        if (viewIndex >= totalPage)
        {
            viewIndex = totalPage - 1;
        }
        if (viewIndex < 0)
        {
            viewIndex = 0;
        }
    }

    /// <summary>
    /// 检查是否符合筛选条件
    /// </summary>
    public bool IsCheckState(SailorData data)
    {
        // A sailor passes if it is on a ship (shipId not 0) with the on-ship toggle set, or free
        // (shipId 0) with the free toggle set. With both toggles off, no sailor passes.
        if (toggleInOffice.value && data.shipId != 0)
        {
            return true;
        }
        if (toggleFree.value && data.shipId == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 上一页
    /// </summary>
    public void PageUp()
    {
        // Stops at the first page before starting any animation.
        if (viewIndex == 0)
            return;
        viewIndex--;

        // Runs on GameManager, so the coroutine is not tied to this object's active state; the
        // loops below check activeSelf instead.
        GameManager.GetInstance().StartCoroutine(PageUpE());
    }
    public IEnumerator PageUpE()
    {
        pageAni.Play("PageUpStart");
        // Waits for the start clip to end, or stops waiting early if the panel is deactivated or
        // the animation is gone.
        while (gameObject != null && gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
            yield return 1;
        // Swaps the page content between the start and end clips.
        Refresh();
        if (gameObject != null && gameObject.activeSelf && pageAni != null)
        {
            pageAni.Play("PageUpEnd");
        }
        while (pageAni.isPlaying)
            yield return 1;
        FinishShowSailorAni();
        // Puts the animated object back at x = 0, then deactivates and reactivates it after the
        // clips finish.
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        }
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }

    /// <summary>
    /// 下一页
    /// </summary>
    public void PageDown()
    {
        // Stops at the last page, where viewIndex equals totalPage - 1.
        if (viewIndex == totalPage - 1)
            return;
        viewIndex++;
        GameManager.GetInstance().StartCoroutine(PageDownE());
    }
    public IEnumerator PageDownE()
    {
        pageAni.Play("PageDownStart");
        while (gameObject != null && gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
            yield return 1;
        Refresh();
        if (gameObject != null && gameObject.activeSelf && pageAni != null)
        {
            pageAni.Play("PageDownEnd");
        }
        while (pageAni.isPlaying)
            yield return 1;
        FinishShowSailorAni();
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        }
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }

    /// <summary>
    /// 完成显示船员列表动画, 激活船员Item的pagepanel
    /// </summary>
    public void FinishShowSailorAni()
    {
        // Refreshes this object's UIPanel once the page animation has finished.
        GetComponent<UIPanel>().Refresh();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开筛选器
    /// </summary>
    public void OnFilter()
    {
        // Toggles the filter panel: each press shows it if hidden, or hides it if shown.
        filterObj.SetActive(!filterObj.activeSelf);
    }

    /// <summary>
    /// 显示当前船员详细内容
    /// </summary>
    public void ShowSailorDetail()
    {
        sailorDetail.gameObject.SetActive(true);
        sailorDetail.Refresh();
		sailorController.ApplyRemoveSailorReward(sailorController.currentSelectSailor);
    }
    /// <summary>
    /// Looks the handler up from the player on each access rather than caching it.
    /// </summary>
    private SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }

    /// <summary>
    /// 招募新船员
    /// </summary>
    public void RecruitNewSailor()
    {
        // Runs the ship house controller's recruit coroutine on GameManager rather than on this
        // object.
        GameManager.GetInstance().StartCoroutine(shipHouseController.ShowRecruitSailor());
    }
    private ShipHouseController shipHouseController
    {
       get
       {
           return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
       }
    }
}
