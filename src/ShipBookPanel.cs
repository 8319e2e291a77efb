/*
 * Pages through the ship book, four entries per page, filtered by six star-level toggles, and
 * shows the summed bonuses of lit entries. Refresh asks CheckList for the filtered list, which
 * also recomputes totalPage and clamps viewIndex. It then fills the grid with the current page
 * slice, the page dots, the completion count and one label per fight property. PageUp and PageDown
 * move viewIndex first, then run an animation coroutine on GameManager that redraws between its
 * start and end clips. Tile taps reach ShowShipDetail or ShowGetWay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 移动战舰图鉴面板
/// </summary>
public class ShipBookPanel : BasePanel
{
    private const int pageCellNum = 4; //每页的数量

    public GameObject shipBookDetailObj;
    public ShipBookDetailItem shipBookDetailItem;
    public UIGrid grid;
    public UIGrid pageGrid;
    public UILabel labFinish;
    public UILabel labAtk;
    public UILabel labAtkPercent;
    public UILabel labHpVolume;
    public UILabel labHpVolumePercent;
    public UILabel labHit;
    public UILabel labDoge;
    public UILabel labCritical;
    public UILabel labReCritical;
    public Animation pageAni;
    public UIToggle toggle0;
    public UIToggle toggle1;
    public UIToggle toggle2;
    public UIToggle toggle3;
    public UIToggle toggle4;
    public UIToggle toggle5;
    public GameObject GetWay;
    public UILabel getWayLabel;

    private UIItemListPool shipBookItemPool = new UIItemListPool();
    private UIItemListPool pagePointItemPool = new UIItemListPool();
    /// <summary>
    /// Zero-based page index, kept by CheckList within 0 to totalPage - 1, or at 0 when there are
    /// no pages.
    /// </summary>
    private int viewIndex = 0; //显示视图
    private int totalPage = 0; //总页数

    public override IEnumerator Init()
    {
        shipBookItemPool.Init(Config.ShipBookItem, 1, grid.gameObject);
        pagePointItemPool.Init(Config.PagePoint, 1, pageGrid.gameObject);
        // The detail item's handlers are bound here, once, before any entry is shown in it.
        shipBookDetailItem.Init();
        // Each toggle is set on before its handler is added, so these assignments do not call
        // OnCheckToggle and every level starts visible.
        foreach (UIToggle t in new UIToggle[] { toggle0, toggle1, toggle2, toggle3, toggle4, toggle5 })
        { t.value = true; EventDelegate.Add(t.onChange, OnCheckToggle); }
        ArenaPanel.Button(gameObject, "BtnHelp").onClick = go => OnShowHelp();
        ArenaPanel.Button(shipBookDetailObj, "BtnClose").onClick = go => OnCloseShipDetail();
        UIEventListener.Get(GetWay).onClick = go => CloseGetWay();
        ArenaPanel.Button(gameObject, "BtnPageUp").onClick = go => PageUp();
        ArenaPanel.Button(gameObject, "BtnPageDown").onClick = go => PageDown();
        ArenaPanel.Button(gameObject, "BtnReturn").onClick = go => OnReturnBack();
        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        shipBookDetailObj.SetActive(false);
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();

        List<ShipBookData> list = CheckList();
        // num starts at the page size and shrinks on the last page: 10 entries on page index 2
        // give 10 - 8 = 2, and an empty list gives 0.
        int num = 4;
        if (viewIndex * pageCellNum + num >= list.Count)
        {
            num = list.Count - viewIndex * pageCellNum;
        }
        // GetRange relies on viewIndex having been clamped by CheckList, which is why CheckList
        // runs first.
        shipBookItemPool.Refresh(list.GetRange(viewIndex * pageCellNum, num), "SetItemValue");
        pagePointItemPool.Refresh(totalPage);
        // Counts all entries, not just the filtered ones.
        labFinish.text = artBookController.GetLightShipBookList().Count + "/" + artBookController.GetShipBookDataList().Count;
        // Each GetFightProperty call merges all lit entries into a new table, so the table is
        // rebuilt once per label.
        labAtk.text = artBookController.GetFightProperty().atk.ToString();
        // The stored percent is divided by 100 and truncated, so 1550 shows as 15%.
        labAtkPercent.text = (int)(artBookController.GetFightProperty().atkPercent / 100f) + "%";
        labHpVolume.text = artBookController.GetFightProperty().hpVolume.ToString();
        labHpVolumePercent.text = (int)(artBookController.GetFightProperty().hpVolumePercent / 100f) + "%";
        labHit.text = artBookController.GetFightProperty().hit.ToString();
        labDoge.text = artBookController.GetFightProperty().dodge.ToString();
        labCritical.text = artBookController.GetFightProperty().crit.ToString();
        labReCritical.text = artBookController.GetFightProperty().resistCrit.ToString();

        for (int i = 0; i < totalPage; i++)
        {
            GameObject pagePointObj = pagePointItemPool.GetItemList()[i];
            PagePoint pagePoint = pagePointObj.GetComponent<PagePoint>();
            // Only the dot for the current page is set on.
            if (i == viewIndex)
            {
                pagePoint.SetPoint(true);
            }
            else
            {
                pagePoint.SetPoint(false);
            }
        }
        pageGrid.Reposition();
        // Keeps an open detail view in step; it returns early if no entry has been selected yet.
        shipBookDetailItem.Refresh();
    }


    /// <summary>
    /// 根据类型检查显示图鉴战舰 
    /// </summary>
    public List<ShipBookData> CheckList()
    {
        List<ShipBookData> checkList = new List<ShipBookData>();
        List<ShipBookData> shipBookGameObjList = artBookController.GetShipBookDataList();
      

        foreach (ShipBookData shipBookData in shipBookGameObjList)
        {
            WarshipInfo warshipInfo = shipBookData.shipBookInfo.warshipInfo;
            // Levels 0 to 5 map to toggle0 through toggle5; an entry with any other lv is never
            // listed.
            switch (warshipInfo.lv)
            {
                case 0:
                    if (toggle0.value)
                    {
                        checkList.Add(shipBookData);
                    }
                    break;
                case 1:
                    if (toggle1.value)
                    {
                        checkList.Add(shipBookData);
                    }
                    break;
                case 2:
                    if (toggle2.value)
                    {
                        checkList.Add(shipBookData);
                    }
                    break;
                case 3:
                    if (toggle3.value)
                    {
                        checkList.Add(shipBookData);
                    }
                    break;
                case 4:
                    if (toggle4.value)
                    {
                        checkList.Add(shipBookData);
                    }
                    break;
                case 5:
                    if (toggle5.value)
                    {
                        checkList.Add(shipBookData);
                    }
                    break;
            }
        }
        
        // 计算页数
        if (checkList.Count % pageCellNum > 0)
        {
            // Partial pages round up: 10 entries give 10 / 4 + 1 = 3 pages, while 8 entries give
            // exactly 2.
            totalPage = checkList.Count / pageCellNum + 1;
        }
        else
        {
            totalPage = checkList.Count / pageCellNum;
        }
        // With an empty list totalPage is 0, so viewIndex first drops to -1 and the next check
        // lifts it back to 0.
        if(viewIndex >= totalPage)
        {
            viewIndex = totalPage - 1;
        }
        if(viewIndex < 0)
        {
            viewIndex = 0;
        }
        return checkList;
    }

    /// <summary>
    /// 向前翻页
    /// </summary>
    public void PageUp()
    {
        if (viewIndex != 0)
        {
            // viewIndex changes before the coroutine starts, so the Refresh inside it draws the
            // new page; on the first page nothing happens.
            viewIndex--;
            GameManager.GetInstance().StartCoroutine(PageUpE());
        }
    }

    public IEnumerator PageUpE()
    {
        pageAni.Play("PageUpStart");
        // Waiting stops early if the panel is deactivated, so Refresh still runs in that case.
        while (gameObject != null && gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
        {
            yield return 1;
        }

        // The redraw falls between the start and end clips.
        Refresh();

        if (gameObject != null && gameObject.activeSelf && pageAni != null)
        {
            pageAni.Play("PageUpEnd");
        }
        while (pageAni.isPlaying)
        {
            yield return 1;
        }

        //恢复原位
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        }
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }

    /// <summary>
    /// 向后翻页
    /// </summary>
    public void PageDown()
    {
        // With no pages, totalPage - 1 is -1, so viewIndex becomes 1; CheckList then clamps it
        // back to 0 during Refresh.
        if (viewIndex != (totalPage - 1))
        {
            viewIndex++;
            GameManager.GetInstance().StartCoroutine(PageDownE());
        }
    }

    public IEnumerator PageDownE()
    {
        // Runs the same sequence as PageUpE, using the page-down clips.
        pageAni.Play("PageDownStart");
        while (gameObject != null && gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
        {
            yield return 1;
        }
        Refresh();

        if (gameObject != null && gameObject.activeSelf && pageAni != null)
        {
            pageAni.Play("PageDownEnd");
        }
        while (pageAni.isPlaying)
        {
            yield return 1;
        }
        //恢复原位
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        }
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示战舰详情界面
    /// </summary>
    public void ShowShipDetail(ShipBookData data)
    {
        shipBookDetailObj.SetActive(true);
        shipBookDetailItem.SetItemValue(data);
    }

    public void OnCheckToggle()
    {
        // Changing a filter changes the page count, so the view returns to the first page before
        // redrawing.
        viewIndex = 0;
        Refresh();
    }

    public void OnShowHelp()
    {
        TipManager.GetInstance().ShowHelpTip(GameHelpType.ART_BOOK);
    }

    public void OnCloseShipDetail()
    {
        shipBookDetailObj.SetActive(false);
        // Calls RefrushCurrentPanel so that tiles whose new-ship sign was cleared on opening are
        // drawn again.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    public void CloseGetWay()
    {
        GetWay.SetActive(false);
    }
    public void ShowGetWay(ShipBookData shipBookData)
    {
        GetWay.SetActive(true);
        // Shows the entry's acquisition text; tapping the overlay hides it again.
        getWayLabel.text = shipBookData.shipBookInfo.awardWay;
    }
    private ArtBookController artBookController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ArtBook) as ArtBookController; }
    }
}
