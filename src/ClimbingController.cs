/*
 * Holds the climbing tower state on the client and bridges the panels and ClimbingAction. Each
 * Apply method only sends a request. The matching OnApply method stores the reply and, for floor
 * data, own fleet and fight results, refreshes the current panel. The enemy fleet is built locally
 * from the robot table, while the own fleet is kept as ids and resolved against the warship
 * controller on each read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Climbing tower: the floor reached, the robot fleet guarding the next floor, the player's tower
/// fleet and the result of the last fight.
/// </summary>
public class ClimbingController : IHandler
{
    public class ClimbingFightResult
    {
        public bool isWin;
        public byte star;
        public int gold;
        /// <summary>
        /// The fight took the top floor: the next visit starts by choosing a camp again.
        /// </summary>
        public bool isTowerTop;
    }

    /// <summary>
    /// Init needs no server data, so the handler counts as loaded as soon as Init runs.
    /// </summary>
    private bool isInitFinish = false;
    private List<AbsWarship> enemyShipList = new List<AbsWarship>();
    private List<int> selfShipIdList = new List<int>();

    public ushort curFloor;
    public ushort maxFloor;
    public byte challengeCount;
    public ClimbingFightResult fightResult = new ClimbingFightResult();

    public HandlerType GetHanderType()
    {
        return HandlerType.CLIMBING_TOWER;
    }

    public void Init(Player oPlayer)
    {
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public void ApplyClimbingData()
    {
        ClimbingAction.GetInstance().ApplyClimbingData();
    }

    public void OnApplyClimbingData(ushort curFloor, ushort maxFloor, byte challengeCount)
    {
        this.curFloor = curFloor;
        this.maxFloor = maxFloor;
        this.challengeCount = challengeCount;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyClimbingEnemy()
    {
        ClimbingAction.GetInstance().ApplyClimbingEnemy();
    }

    /// <summary>
    /// Builds the robot's ships from Data/climbingRobot as they leave the factory, each with its
    /// default captain; the first is the flagship.
    /// </summary>
    public void OnApplyClimbingEnemy(ushort robotId)
    {
        // Cleared first, so an unknown robot leaves an empty enemy fleet.
        enemyShipList.Clear();
        ClimbingTowerInfo info = ClimbingTowerPool.GetClimbingTowerInfo(robotId);
        if (info == null)
        {
            // The miss goes to the log only; no panel refresh follows.
            Debug.Log("Climbing: no robot " + robotId);
            return;
        }
        Player player = GameManager.GetInstance().GetPlayer();
        WarshipController warshipController = player.GetHandler(HandlerType.WARSHIP) as WarshipController;
        OfficerHandler officerHandler = player.GetHandler(HandlerType.Officer) as OfficerHandler;
        foreach (ushort shipId in info.shipIdList)
        {
            AbsWarship ship = warshipController.NewWarShip(shipId, null);
            if (ship == null)
            {
                // A ship that cannot be built is skipped; the flagship is the first one that
                // builds.
                continue;
            }
            // Each ship gets its default units and, when one can be made, a captain from its own
            // ship info.
            ship.GetUnitCollection().InitDefaultUnit();
            Officer officer = officerHandler.NewOfficerByInfo(ship.warshipInfo);
            if (officer != null)
            {
                ship.SetCaptain(officer);
            }
            ship.SetFlagShip(enemyShipList.Count == 0);
            enemyShipList.Add(ship);
        }
        // The robot fleet is passed as both lists.
        WarshipController.RefreshSpellBuff(enemyShipList, enemyShipList);
    }

    public void ApplySelfClimbingShip()
    {
        ClimbingAction.GetInstance().ApplySelfClimbingShip();
    }

    public void OnApplySelfClimbingShip(List<int> shipIds)
    {
        selfShipIdList.Clear();
        selfShipIdList.AddRange(shipIds);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public List<AbsWarship> GetEnemyClimbingShipList()
    {
        // The live list: the next enemy reply clears and refills it in place.
        return enemyShipList;
    }

    /// <summary>
    /// The player's tower fleet, skipping ships no longer owned.
    /// </summary>
    public List<AbsWarship> GetBattleShipList()
    {
        // A new list on every call, in the order the server sent the ids.
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        List<AbsWarship> list = new List<AbsWarship>();
        foreach (int id in selfShipIdList)
        {
            AbsWarship ship = warshipController.GetWarship(id);
            if (ship != null)
            {
                list.Add(ship);
            }
        }
        return list;
    }

    public void ApplyEndFight(bool isWin, int star, bool isJumpFight)
    {
        // star goes out as one byte, so only 0-255 are sent unchanged.
        ClimbingAction.GetInstance().ApplyEndFight(isWin, (byte)star, isJumpFight);
    }

    public void OnApplyEndFight(ClimbingFightResult result, ushort curFloor)
    {
        fightResult = result;
        this.curFloor = curFloor;
        // The best floor only rises: curFloor 12 with maxFloor 15 keeps 15.
        if (curFloor > maxFloor)
        {
            maxFloor = curFloor;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
