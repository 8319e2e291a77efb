/// <summary>
/// One slot of a fleet: its position, the ship in it (or null) and whether it leads the fleet.
/// </summary>
public class ShipTeamPos
{
    public byte pos;
    public AbsWarship ship;
    public bool isMainShip;
}
