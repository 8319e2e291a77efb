/*
 * Drives the ship-house screen: a ship list, four tabs for captain, fleet, refit and sailors, and
 * a readout of the last sailor auto-upgrade. Init wires the sub-widgets and tab buttons once and
 * publishes the panel through the static instance, which the ship-house controller uses to pick a
 * tab after opening the panel. Every tab switch goes through ShowTab into Refresh. Refresh makes
 * sure a ship is selected, rebuilds the ship list and shows only the active tab's objects before
 * refreshing that tab's widgets. The selected ship is read from the ship-house controller each
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ship house screen: the ship list, the fleets, the selected ship's captain and sailors.
/// </summary>
public class ShipHousePanel : BasePanel
{
    public enum Tab
    {
        Captain,
        Team,
        Refit,
        Sailor
    }

    /// <summary>
    /// The list of the player's ships on the left.
    /// </summary>
    public class ShipListItem : MonoBehaviour, IItemValue
    {
        public UIGrid grid;
        private UIItemListPool pool;
        private List<AbsWarship> ships = new List<AbsWarship>();

        public void SetItemValue(object item)
        {
            ships = (List<AbsWarship>)item;
            // The item pool is made once, on first use, under the grid; later calls reuse it.
            if (pool == null)
            {
                pool = new UIItemListPool();
                pool.Init("ShipHouseShipItem", 1, grid.gameObject);
            }
            pool.Refresh(ships);
            // Repositioning after the pool refresh lays the grid out for the new number of items.
            grid.Reposition();
        }

        public object GetItemValue()
        {
            return ships;
        }
    }

    /// <summary>
    /// Set in Init; callers check it for null before using the panel.
    /// </summary>
    public static ShipHousePanel instance;
    // Buttons the guide points at, by step; filled by the lists that build them.
    public List<GameObject> GuideBtn_list = new List<GameObject>();
    public UIGrid shipGrid;
    public ShipListItem shipListItem;
    public ShipTeam shipTeam;
    public AllSailorsItemGroup allSailorsItemGroup;
    public InPositionSailorItemGroup inPositionSailorItemGroup;
    public CaptainItemByShipHouse captainItem;
    public GameObject captainDetailObj;
    public GameObject teamObj;
    public GameObject refitObj;
    public GameObject sailorObj;
    public GameObject autoUpgradeObj;
    public UILabel labAutoUpgrade;
    public GameObject tabCaptain;
    public GameObject tabTeam;
    public GameObject tabRefit;
    public GameObject tabSailor;
    private Tab currentTab = Tab.Captain;

    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    public override IEnumerator Init()
    {
        instance = this;
        // Padding the guide list to 30 entries lets any step index up to 29 be read or set without
        // going out of range; padded entries stay null until filled.
        while (GuideBtn_list.Count < 30)
            GuideBtn_list.Add(null);
        shipTeam.Init(this);
        allSailorsItemGroup.Init();
        inPositionSailorItemGroup.Init();
        // A cabin has three posts, and a fleet five positions: the parts past them are not shown.
        foreach (List<SailorPostItem> posts in new[] { inPositionSailorItemGroup.gunnerPostItemList, inPositionSailorItemGroup.seamanPostItemList })
            Trim(posts, 3);
        Trim(shipTeam.ShipTeamPosItemList, ShipHouseController.TeamPosCount);
        // Trimming runs first so the post handlers are wired only to the posts that stay.
        ChoosePost(inPositionSailorItemGroup.gunnerPostItemList, SailorType.GUNNER);
        ChoosePost(inPositionSailorItemGroup.seamanPostItemList, SailorType.SEAMAN);
        UIEventListener.Get(tabCaptain).onClick = go => ShowTab(Tab.Captain);
        UIEventListener.Get(tabTeam).onClick = go => ShowTab(Tab.Team);
        UIEventListener.Get(tabRefit).onClick = go => ShowTab(Tab.Refit);
        UIEventListener.Get(tabSailor).onClick = go => ShowTab(Tab.Sailor);
        yield break;
    }

    /// <summary>
    /// Hides each entry from index count onward and drops it from the list, so later loops see only
    /// the first count entries. For example, five posts trimmed to 3 hide the posts at 3 and 4. A
    /// list no longer than count is left as it is.
    /// </summary>
    private static void Trim<T>(List<T> parts, int count) where T : Component
    {
        while (parts.Count > count)
        {
            parts[count].gameObject.SetActive(false);
            parts.RemoveAt(count);
        }
    }

    // A tap on a post of the selected ship lists the sailors that fit it.
    private void ChoosePost(List<SailorPostItem> posts, SailorType type)
    {
        for (int i = 0; i < posts.Count; i++)
        {
            // Copying i gives each handler its own index; without the copy every lambda would see
            // the loop variable's final value.
            int index = i;
            // The handler is added with +=, so any handler already on the post is kept.
            UIEventListener.Get(posts[i].gameObject).onClick += go =>
            {
                AbsWarship ship = shipHouseController.curSelectShip;
                if (ship == null)
                    return;
                // The sailor type doubles as the cabin key, and the post index picks the post type
                // within that cabin.
                allSailorsItemGroup.SetChooseSailorPostType(type, SailorController.GetCabin(ship, (byte)type).GetSailorPostTypeByIndex(index));
            };
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        ShipHouseController controller = shipHouseController;
        // A missing selection falls back to the warship handler's first ship.
        if (controller.curSelectShip == null)
        {
            WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
            controller.curSelectShip = warshipController.GetFirstShip();
        }
        // The ship list is rebuilt on every refresh, whatever tab is active.
        shipListItem.SetItemValue(FilterShip(((WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP)).GetWarshipList(false)));
        captainDetailObj.SetActive(currentTab == Tab.Captain);
        captainItem.gameObject.SetActive(currentTab == Tab.Captain);
        teamObj.SetActive(currentTab == Tab.Team);
        refitObj.SetActive(currentTab == Tab.Refit);
        sailorObj.SetActive(currentTab == Tab.Sailor);
        // Only the active tab's widgets are refreshed. The refit tab has nothing to refresh here,
        // and on the captain tab with no selected ship the captain item keeps what it showed
        // before.
        if (currentTab == Tab.Captain && controller.curSelectShip != null)
            captainItem.SetItemValue(controller.curSelectShip.GetCaptain());
        else if (currentTab == Tab.Team)
            shipTeam.Refresh();
        else if (currentTab == Tab.Sailor)
        {
            inPositionSailorItemGroup.Refresh();
            allSailorsItemGroup.Refresh();
        }
    }

    public void ShowTab(Tab tab)
    {
        currentTab = tab;
        Refresh();
    }

    /// <summary>
    /// The ships to list, strongest first, leaving out NPC ships.
    /// </summary>
    public List<AbsWarship> FilterShip(List<AbsWarship> ships)
    {
        // FindAll makes a new list, so the sort never reorders the warship handler's own list.
        List<AbsWarship> list = ships.FindAll(s => s != null && !s.isNPC);
        list.Sort();
        return list;
    }

    public void ShowCaptainDetailed()
    {
        ShipHouseController controller = shipHouseController;
        // The stored captain is replaced only when the selected ship has one; otherwise the
        // previous curCaptain stays.
        if (controller.curSelectShip != null && controller.curSelectShip.GetCaptain() != null)
            controller.curCaptain = controller.curSelectShip.GetCaptain();
        ShowTab(Tab.Captain);
    }

    /// <summary>
    /// Shows what the last auto-upgrade did to the selected ship's sailors.
    /// </summary>
    public void ShowAutoUpgradeSailorDetail()
    {
        autoUpgradeObj.SetActive(true);
        string text = string.Empty;
        foreach (SailorAutoUpgradeData data in shipHouseController.sailorAutoUpgradeDataList)
        {
            SailorData sailor = data.sailor;
            string name = sailor != null && sailor.sailorInfo != null ? sailor.sailorInfo.name : data.sailorId.ToString();
            // Adds one line per upgraded sailor, for example "name Lv.3 -> Lv.5". When the sailor
            // data or its info is missing, the sailor id is shown in place of the name. An empty
            // list leaves the label blank.
            text += name + " Lv." + data.oldLv + " -> Lv." + data.currentLv + "\n";
        }
        labAutoUpgrade.text = text;
        ShowTab(Tab.Sailor);
    }
}
