/*
 * Keeps the ship-house state for one player: five fleets of five slots each, the fleet sent to
 * battle, the fleet being edited, the ship and captain in view, and the last sailor auto-upgrade
 * result. Init must run first, because every other member relies on the fleets it builds and the
 * player it stores. Fleet slots hold ship objects taken from the warship handler. After that
 * handler gets a fresh ship list, ReSetShips moves each slot to the new object with the same id
 * through SetTeam. The Show coroutines make sure a ship is selected, open the panel and then
 * switch it to a tab.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The ship house: the five fleets (All_Ship_TeamList[1..5]), the fleet sent to battle, the ship
/// and captain being looked at, repair counts and the last sailor auto-upgrade.
/// </summary>
public class ShipHouseController : IHandler
{
    public const int TeamCount = 5;
    public const int TeamPosCount = 5;

    private Player player;
    public Dictionary<int, ShipTeamList> All_Ship_TeamList = new Dictionary<int, ShipTeamList>();
    public ShipTeamList WarShipTeam;
    public ShipTeamList SelectShipTeam;
    public List<ShipTeamPos> shipTeamPosList = new List<ShipTeamPos>();
    public AbsWarship curSelectShip;
    public Officer curCaptain;
    public int RuningCount;
    public int WaitingCount;
    public List<SailorAutoUpgradeData> sailorAutoUpgradeDataList = new List<SailorAutoUpgradeData>();

    public HandlerType GetHanderType()
    {
        return HandlerType.ShipHouse;
    }

    /// <summary>
    /// Rebuilds all fleets from scratch, so any earlier placement is lost; fleets get ids 1 to 5
    /// and slots 0 to 4, and slot 0 is marked as the main ship.
    /// </summary>
    public void Init(Player oPlayer)
    {
        player = oPlayer;
        All_Ship_TeamList.Clear();
        for (int i = 1; i <= TeamCount; i++)
        {
            ShipTeamList team = new ShipTeamList();
            team.TeamId = i;
            for (byte p = 0; p < TeamPosCount; p++)
            {
                ShipTeamPos pos = new ShipTeamPos();
                pos.pos = p;
                pos.isMainShip = p == 0;
                team.TeamList.Add(pos);
            }
            All_Ship_TeamList.Add(i, team);
        }
        // The battle fleet and the edited fleet both start as fleet 1, and shipTeamPosList is that
        // fleet's own slot list, not a copy, so slot changes show through both.
        WarShipTeam = All_Ship_TeamList[1];
        SelectShipTeam = All_Ship_TeamList[1];
        shipTeamPosList = SelectShipTeam.TeamList;
    }

    public bool IsEnd()
    {
        return true;
    }

    private WarshipController warshipController
    {
        get { return player.GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    /// <summary>
    /// The ships not placed in the fleet being edited.
    /// </summary>
    public List<AbsWarship> GetShipOnFree()
    {
        // With no fleet being edited every ship counts as free. Only the edited fleet is checked,
        // so a ship placed in another fleet is still returned.
        List<AbsWarship> inTeam = SelectShipTeam != null ? SelectShipTeam.GetShipList() : new List<AbsWarship>();
        List<AbsWarship> list = new List<AbsWarship>();
        foreach (AbsWarship ship in warshipController.GetWarshipList(false))
        {
            if (!inTeam.Contains(ship))
                list.Add(ship);
        }
        return list;
    }

    /// <summary>
    /// The captain of the selected ship, or of the first ship that has one.
    /// </summary>
    public Officer CheckCaptainSkill()
    {
        // When the selected ship has no captain, the first ship in the warship list that has one
        // becomes the selected ship as a side effect; when no ship has a captain, null is returned
        // and the selection is kept.
        if (curSelectShip != null && curSelectShip.GetCaptain() != null)
            return curSelectShip.GetCaptain();
        foreach (AbsWarship ship in warshipController.GetWarshipList(false))
        {
            if (ship.GetCaptain() != null)
            {
                curSelectShip = ship;
                return ship.GetCaptain();
            }
        }
        return null;
    }

    private void SelectFirstShip()
    {
        if (curSelectShip == null)
            curSelectShip = warshipController.GetFirstShip();
    }

    private IEnumerator OpenShipHouse()
    {
        // Selecting a ship before the panel opens gives its first Refresh a ship to show; a ship
        // already selected is kept.
        SelectFirstShip();
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipHouse, false, false));
    }

    public IEnumerator ShowShipHouse()
    {
        yield return GameManager.GetInstance().StartCoroutine(OpenShipHouse());
    }

    public IEnumerator ShowCaptianDetail()
    {
        yield return GameManager.GetInstance().StartCoroutine(OpenShipHouse());
        // The panel instance is set by the panel's Init, so the tab switch is skipped if the panel
        // did not come up.
        if (ShipHousePanel.instance != null)
            ShipHousePanel.instance.ShowCaptainDetailed();
    }

    public IEnumerator ShowShipRefit()
    {
        yield return GameManager.GetInstance().StartCoroutine(OpenShipHouse());
        if (ShipHousePanel.instance != null)
            ShipHousePanel.instance.ShowTab(ShipHousePanel.Tab.Refit);
    }

    public IEnumerator ShowShipTeam()
    {
        yield return GameManager.GetInstance().StartCoroutine(OpenShipHouse());
        if (ShipHousePanel.instance != null)
            ShipHousePanel.instance.ShowTab(ShipHousePanel.Tab.Team);
    }

    public IEnumerator ShowSailorDetail()
    {
        yield return GameManager.GetInstance().StartCoroutine(OpenShipHouse());
        if (ShipHousePanel.instance != null)
            ShipHousePanel.instance.ShowTab(ShipHousePanel.Tab.Sailor);
    }

    public IEnumerator ShowSailorLvUp()
    {
        yield return GameManager.GetInstance().StartCoroutine(ShowSailorDetail());
    }

    public IEnumerator ShowRecruitSailor()
    {
        // The school handler's three calls run, in this order, before its sailor panel coroutine
        // starts.
        SchoolHandler school = player.GetHandler(HandlerType.School) as SchoolHandler;
        school.ApplyRecruitCost();
        school.ApplyLeightenPosition();
        school.ApplyEmployedSailors();
        yield return GameManager.GetInstance().StartCoroutine(school.ShowSailorPanel());
    }

    /// <summary>
    /// Points the fleets' slots and the selected ship at the ships (same ids) of the list the server last sent.
    /// </summary>
    public void ReSetShips()
    {
        // Each slot's current ship is turned back into its id, with 0 for an empty slot, and
        // SetTeam looks that id up again. For example, slots holding ships 7 and 3 followed by
        // three empty slots give [7, 3, 0, 0, 0].
        foreach (ShipTeamList team in All_Ship_TeamList.Values)
            SetTeam(team.TeamId, team.TeamList.ConvertAll(pos => pos.ship != null ? pos.ship.id : 0));
        // The selected ship is likewise swapped for the object with the same id from the warship
        // handler.
        if (curSelectShip != null)
            curSelectShip = warshipController.GetWarship(curSelectShip.id);
    }

    /// <summary>
    /// Places the fleet the server sent: teamId, then a ship id (0 = empty) for each position.
    /// </summary>
    public void SetTeam(int teamId, List<int> shipIds)
    {
        ShipTeamList team;
        // An unknown fleet id is ignored.
        if (!All_Ship_TeamList.TryGetValue(teamId, out team))
            return;
        // Slots past the end of shipIds, and slots whose id is 0, become empty. For example,
        // shipIds [12, 0, 5] on five slots puts ship 12 in slot 0 and ship 5 in slot 2, and
        // empties the other three.
        for (int i = 0; i < team.TeamList.Count; i++)
            team.TeamList[i].ship = i < shipIds.Count && shipIds[i] != 0 ? warshipController.GetWarship(shipIds[i]) : null;
    }
}
