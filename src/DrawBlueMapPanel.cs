/*
 * Shows the blueprint draw tiers from the ship factory controller in a pooled grid.
 * ShowDrawMapDetail stores the picked tier on the controller and opens the detail area, and
 * Refresh reads that choice back to fill in the costs. The draw buttons only ask the controller
 * for one or ten draws. ShowResult, called separately, lists the controller's last result in an
 * overlay that closes when clicked. Show hides both areas, so a tier must be picked again each
 * time the panel opens.
 */
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Blueprint draws: the tiers, the selected tier's costs and free draws, and the last result.
/// </summary>
public class DrawBlueMapPanel : BasePanel
{
    public UIGrid grid;
    public GameObject detailObj;
    public UILabel labFreeTime;
    public UILabel labCost;
    public UILabel labTenCost;
    public GameObject resultObj;
    public UILabel labResult;
    public GameObject Btn_DrawOne;
    public GameObject Btn_DrawTen;

    private UIItemListPool drawItemPool = new UIItemListPool();

    /// <summary>
    /// Looked up on every access rather than cached.
    /// </summary>
    private ShipFactoryController shipFactoryController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController; }
    }

    public override IEnumerator Init()
    {
        drawItemPool.Init("DrawBlueMapItem", 1, grid.gameObject);
        UIEventListener.Get(Btn_DrawOne).onClick = go => OnDrawOne();
        UIEventListener.Get(Btn_DrawTen).onClick = go => OnDrawTen();
        UIEventListener.Get(resultObj).onClick = go => CloseResult();
        return base.Init();
    }

    public override IEnumerator Show()
    {
        detailObj.SetActive(false);
        resultObj.SetActive(false);
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        drawItemPool.Refresh(shipFactoryController.GetDrawBlueMapDataList());
        DrawBlueMapData data = shipFactoryController.selectDrawMapData;
        if (data != null && detailObj.activeSelf)
        {
            labFreeTime.text = data.freeTime.ToString();
            // While free draws remain, the single draw costs 0: freeTime 2 with costDiamond 50
            // shows 0. The ten-draw cost ignores free draws.
            labCost.text = data.freeTime > 0 ? "0" : data.costDiamond.ToString();
            labTenCost.text = data.tenCostDiamond.ToString();
        }
    }

    public void ShowDrawMapDetail(DrawBlueMapData data)
    {
        shipFactoryController.selectDrawMapData = data;
        detailObj.SetActive(true);
        Refresh();
    }

    public void OnDrawOne()
    {
        shipFactoryController.ApplyDrawBlueMap(false);
    }

    public void OnDrawTen()
    {
        shipFactoryController.ApplyDrawBlueMap(true);
    }

    /// <summary>
    /// Lists the prizes of the last draw, one line each.
    /// </summary>
    public void ShowResult()
    {
        resultObj.SetActive(true);
        StringBuilder sb = new StringBuilder();
        foreach (DrawResultItemData data in shipFactoryController.drawBlueMapResult.resultItemDataList)
        {
            BackpackInfo info = ItemPool.GetBackPackInfo(data.infoId);
            sb.Append(info != null ? info.name : data.infoId.ToString()).Append(" x").Append(data.itemCount).Append('\n');
        }
        // TrimEnd drops the newline after the last prize, and an empty result list leaves the
        // label empty.
        labResult.text = sb.ToString().TrimEnd('\n');
        Refresh();
    }

    public void CloseResult()
    {
        resultObj.SetActive(false);
    }
}
