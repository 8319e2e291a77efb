using System.Collections.Generic;

/// <summary>
/// A player of another server met in the cross-server war, with the fleet he defends with.
/// </summary>
public class CrossServerWarPlayerData
{
    public int playerId;
    public string PlayerName = string.Empty;
    public int fightPower;
    private List<AbsWarship> shipList = new List<AbsWarship>();

    public List<AbsWarship> GetShipList()
    {
        return shipList;
    }
}
