/*
 * Keeps one BluePrintsShip for every blueprint id in ShipBluePrintsPool and updates their states
 * from the server replies that ShipBluePrintsAction passes in. Init must run first; until then the
 * list is empty and every lookup returns null. Replies for development start a countdown through
 * TimeManager, and the countdown's finish sends the finish request on its own. CurShip and
 * Timecount are shared with the blueprint panel, which reads them to price an early finish. Every
 * reply ends by refreshing the current panel.
 */
using System.Collections.Generic;

/// <summary>
/// The player's blueprints, one entry a row of the blueprint table; at most one is developed at a
/// time, and Timecount is its countdown.
/// </summary>
public class ShipBluePrintsController : IHandler
{
    public List<BluePrintsShip> ship_list = new List<BluePrintsShip>();
    public BluePrintsShip CurShip;
    public MyTime Timecount;
    private bool isInitFinish;

    public HandlerType GetHanderType()
    {
        return HandlerType.ShipBluePrints;
    }

    public void Init(Player oPlayer)
    {
        // Cleared first, so calling Init again rebuilds the list instead of adding a second entry
        // for each id.
        ship_list.Clear();
        foreach (int id in ShipBluePrintsPool.GetAllShipId())
        {
            BluePrintsShip ship = new BluePrintsShip();
            ship.id = id;
            ship_list.Add(ship);
        }
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public BluePrintsShip GetBluePrintShip(int id)
    {
        // Returns null for an id that has no entry; every reply handler below checks for this and
        // returns early.
        return ship_list.Find(s => s.id == id);
    }

    /// <summary>
    /// Blueprints of a star (0 to 5, carriers left out), or every carrier for 6.
    /// </summary>
    public List<BluePrintsShip> GetShipListByType(int index)
    {
        // For example, index 6 keeps only carriers and index 3 keeps the level-3 ships that are
        // not carriers. Blueprints without ship info are always left out.
        return ship_list.FindAll(s =>
        {
            WarshipInfo info = s.GetShipInfo;
            if (info == null)
            {
                return false;
            }
            if (index == 6)
            {
                return info.typeId == WarshipType.LCARRIER;
            }
            return info.lv == index && info.typeId != WarshipType.LCARRIER;
        });
    }

    public void ApplyBluePrintsList()
    {
        ShipBluePrintsAction.GetInstance().ApplyBluePrintsList();
    }

    public void OnApplyBluePrintsList(Dictionary<int, BluePrintState> states, Dictionary<int, int> remainTimes)
    {
        foreach (BluePrintsShip ship in ship_list)
        {
            // An id missing from the reply falls back to NODEVELOP.
            ship.state = states.ContainsKey(ship.id) ? states[ship.id] : BluePrintState.NODEVELOP;
            if (ship.state == BluePrintState.DEVELOPING)
            {
                int remain;
                // If no time is given, remain stays 0 and the countdown starts at zero.
                remainTimes.TryGetValue(ship.id, out remain);
                StartCount(ship, remain);
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyDevelopment(int id, int remainTime)
    {
        BluePrintsShip ship = GetBluePrintShip(id);
        if (ship == null)
        {
            return;
        }
        ship.state = BluePrintState.DEVELOPING;
        // CurShip follows the blueprint changed last; the panel's early-finish window reads it.
        CurShip = ship;
        StartCount(ship, remainTime);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyFinish(int id)
    {
        BluePrintsShip ship = GetBluePrintShip(id);
        if (ship == null)
        {
            return;
        }
        ship.state = BluePrintState.DEVELOPED;
        // The countdown is stopped so that its onFinish cannot send another finish request for a
        // blueprint that is already done.
        StopCount(ship);
        CurShip = ship;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The ship was built from the blueprint; the new warship itself comes through WarshipAction.
    /// </summary>
    public void OnApplyBuild(int id)
    {
        BluePrintsShip ship = GetBluePrintShip(id);
        if (ship == null)
        {
            return;
        }
        ship.state = BluePrintState.HAVE;
        CurShip = ship;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    private void StartCount(BluePrintsShip ship, int remainTime)
    {
        // Any earlier countdown of this ship is removed first, so a repeated development reply
        // leaves only one timer for it.
        StopCount(ship);
        if (TimeManager.GetInstance() != null)
        {
            ship.time = TimeManager.GetInstance().AddTime(remainTime);
        }
        else
        {
            // With no TimeManager, the countdown is a bare MyTime that is not registered with any
            // manager.
            ship.time = new MyTime();
            ship.time.currentTime = remainTime;
        }
        BluePrintsShip target = ship;
        // When the countdown reaches its end, the blueprint sends its own finish request.
        ship.time.onFinish = delegate { target.SendFinish(); };
        // Timecount points at the countdown started most recently.
        Timecount = ship.time;
    }

    private void StopCount(BluePrintsShip ship)
    {
        if (ship.time != null)
        {
            if (TimeManager.GetInstance() != null)
            {
                TimeManager.GetInstance().RemoveTime(ship.time);
            }
            // Timecount is cleared only when it belongs to this ship, so stopping another ship's
            // timer leaves it in place.
            if (Timecount == ship.time)
            {
                Timecount = null;
            }
            ship.time = null;
        }
    }
}
