/*
 * Holds one fleet's slots and reads its ships and total fight power from them.
 */
using System.Collections.Generic;

/// <summary>
/// A numbered fleet: its slots in order, empty slots included.
/// </summary>
public class ShipTeamList
{
    public int TeamId;
    public List<ShipTeamPos> TeamList = new List<ShipTeamPos>();

    public int fightPower
    {
        get
        {
            int power = 0;
            // Empty slots add nothing, so a fleet with no ships has power 0.
            foreach (AbsWarship ship in GetShipList())
                power += ship.fightPower;
            return power;
        }
    }

    public List<AbsWarship> GetShipList()
    {
        List<AbsWarship> list = new List<AbsWarship>();
        // Ships come back in slot order, skipping empty or null slots.
        foreach (ShipTeamPos pos in TeamList)
        {
            if (pos != null && pos.ship != null)
                list.Add(pos.ship);
        }
        return list;
    }
}
