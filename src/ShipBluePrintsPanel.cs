/*
 * Shows the blueprints grouped by tab and lets the player develop one, finish it early for
 * diamonds, or build its ship. Show hides every window and asks the server for the list; the
 * controller's reply handling then refreshes the current panel. Refresh redraws the seven tabs and
 * the blueprints of the selected tab from the controller. The buy and finish windows hold a
 * pending choice until their BtnSure is pressed, which sends the request through
 * ShipBluePrintsAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blueprints by star tab: develop a blueprint, finish it early for diamonds, then build the ship.
/// </summary>
public class ShipBluePrintsPanel : BasePanel
{
    /// <summary>
    /// Set in Init and Show and never cleared here, so GetInstance returns null until the panel has
    /// been initialised once.
    /// </summary>
    private static ShipBluePrintsPanel instance;

    // Tabs 0 to 5 are stars, 6 the carriers.
    private const int TypeCount = 7;

    public UIGrid typeGrid;
    public UIGrid shipGrid;
    public GameObject detailObj;
    public UILabel labDetailName;
    public UILabel labDetailTime;
    public UILabel labDetailCondition;
    public GameObject buyWindow;
    public UILabel labBuyName;
    public GameObject finishWindow;
    public UILabel labFinishCost;

    private UIItemListPool typePool = new UIItemListPool();
    private UIItemListPool shipPool = new UIItemListPool();
    private int selectType;
    private BluePrintsShip buyShip;

    public static ShipBluePrintsPanel GetInstance()
    {
        return instance;
    }

    private ShipBluePrintsController blueprintController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController; }
    }

    private CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }

    public override IEnumerator Init()
    {
        instance = this;
        // The seven tab items are made once. The ship pool starts with a single item and is
        // resized by Refresh to match the list.
        typePool.Init("ShipBlueShipTypeItem", TypeCount, typeGrid.gameObject);
        shipPool.Init("ShipIconItem", 1, shipGrid.gameObject);
        ArenaPanel.Button(buyWindow, "BtnSure").onClick = go => BuySure();
        ArenaPanel.Button(finishWindow, "BtnSure").onClick = go => OnFinishSure();
        // All three windows share one close handler, and that handler hides all three at once.
        foreach (GameObject window in new GameObject[] { buyWindow, finishWindow, detailObj })
            ArenaPanel.Button(window, "BtnClose").onClick = go => CloseWindow();
        return base.Init();
    }

    public override IEnumerator Show()
    {
        instance = this;
        detailObj.SetActive(false);
        buyWindow.SetActive(false);
        finishWindow.SetActive(false);
        blueprintController.ApplyBluePrintsList();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        // The tab at selectType is drawn as selected. selectType starts at 0, the first star tab.
        List<GameObject> types = typePool.Refresh(TypeCount);
        for (int i = 0; i < TypeCount; i++)
        {
            types[i].GetComponent<ShipBlueShipTypeItem>().SetItem(i, i == selectType);
        }
        List<BluePrintsShip> list = blueprintController.GetShipListByType(selectType);
        shipPool.Refresh(list);
        List<GameObject> items = shipPool.GetItemList();
        for (int i = 0; i < list.Count; i++)
        {
            // Each icon gets its position in the filtered list, so the same blueprint can have
            // another index on another tab.
            items[i].GetComponent<ShipIconItem>().index = i;
        }
    }

    public void SelectShipType(int index)
    {
        selectType = index;
        // The details are hidden because the ship they show may not belong to the new tab.
        detailObj.SetActive(false);
        Refresh();
    }

    public void ShowDetails(BluePrintsShip ship, int index)
    {
        // Nothing is shown if either table has no row for the ship.
        if (ship == null || ship.GetShipInfo == null || ship.GetBluePrintsInfo == null)
        {
            return;
        }
        detailObj.SetActive(true);
        labDetailName.text = Config.GetColorFormLv(ship.GetShipInfo.lv) + ship.GetShipInfo.chineseName;
        labDetailTime.text = TimeManager.TimeToString((int)ship.GetBluePrintsInfo.devNeedTime);
        labDetailCondition.text = "Lv" + ship.GetBluePrintsInfo.devNeedNavalPortLevel + "  " + Config.ConfigString[167] + ship.GetBluePrintsInfo.needPrestige;
    }

    /// <summary>
    /// Asks to build the ship of a developed blueprint.
    /// </summary>
    public void ShowBuy(BluePrintsShip ship)
    {
        buyShip = ship;
        buyWindow.SetActive(true);
        // There is no null check here, so the caller must pass a ship whose ship info exists.
        labBuyName.text = ship.GetShipInfo.chineseName;
    }

    public void BuySure()
    {
        buyWindow.SetActive(false);
        if (buyShip != null)
        {
            // The id is narrowed to short for the request.
            ShipBluePrintsAction.GetInstance().ApplyBuild((short)buyShip.id);
        }
    }

    /// <summary>
    /// Asks to end the current development at once, for the diamonds its time left costs.
    /// </summary>
    public void FinishSure()
    {
        BluePrintsShip ship = blueprintController.CurShip;
        // The window opens only while the current blueprint has a running countdown.
        if (ship == null || ship.time == null)
        {
            return;
        }
        finishWindow.SetActive(true);
        // The price is taken from the seconds left at the moment the window opens; it is not
        // updated while the window stays open.
        labFinishCost.text = currencyController.CostNeedDiamond((int)ship.time.currentTime).ToString();
    }

    public void OnFinishSure()
    {
        finishWindow.SetActive(false);
        // CurShip is read again at confirmation, and the request always asks to pay with diamonds.
        BluePrintsShip ship = blueprintController.CurShip;
        if (ship != null)
        {
            ShipBluePrintsAction.GetInstance().ApplyFinish((short)ship.id, true);
        }
    }

    public void CloseWindow()
    {
        buyWindow.SetActive(false);
        finishWindow.SetActive(false);
        detailObj.SetActive(false);
    }
}
