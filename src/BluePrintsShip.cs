/// <summary>
/// The player's state of one blueprint; time runs only while it is being developed.
/// </summary>
public class BluePrintsShip
{
    public int id;
    public BluePrintState state = BluePrintState.NODEVELOP;
    public MyTime time;

    public ShipBluePrintsInfo GetBluePrintsInfo
    {
        get { return ShipBluePrintsPool.GetBluePrintsInfo(id); }
    }

    public WarshipInfo GetShipInfo
    {
        get { return WarshipPool.GetWarshipInfo(id); }
    }

    /// <summary>
    /// Tells the server the development time is over.
    /// </summary>
    public void SendFinish()
    {
        ShipBluePrintsAction.GetInstance().ApplyFinish((short)id, false);
    }
}
