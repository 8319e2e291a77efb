using System.Collections.Generic;

/// <summary>
/// One side of a battle: its ships in the order added. The commander ship is the flag ship, or the
/// first ship when none is flagged.
/// </summary>
public class FightCorps
{
    public int fightCorpsId;
    private List<AbsWarship> shipList = new List<AbsWarship>();

    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public void AddShip(AbsWarship ship)
    {
        if (ship != null && !shipList.Contains(ship))
            shipList.Add(ship);
    }

    public void Clear()
    {
        shipList.Clear();
    }

    public List<AbsWarship> GetShipList()
    {
        return shipList;
    }

    public List<AbsWarship> GetAliveWarshipList()
    {
        return shipList.FindAll(s => s != null && !s.isDead);
    }

    public AbsWarship CommaderShip()
    {
        AbsWarship flag = shipList.Find(s => s != null && s.isFlagShip);
        if (flag != null)
            return flag;
        return shipList.Count > 0 ? shipList[0] : null;
    }

    public FightCorps GetEnemyFightCorps()
    {
        BattleController bc = battleController;
        return bc.selfFightCorps == this ? bc.enemyFightCorps : bc.selfFightCorps;
    }

    public int GetFightPower()
    {
        int power = 0;
        foreach (AbsWarship ship in shipList)
        {
            if (ship != null)
                power += ship.fightPower;
        }
        return power;
    }

    /// <summary>
    /// A new battle: the captains of this side are alive again.
    /// </summary>
    public void ResetFightCaptain()
    {
        foreach (AbsWarship ship in shipList)
        {
            if (ship != null && ship.GetCaptain() != null)
                ship.GetCaptain().isDead = false;
        }
    }
}
