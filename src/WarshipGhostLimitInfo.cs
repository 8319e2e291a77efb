/// <summary>
/// One row of Data/warshipGhostLimit: the highest soul level a warship of star id can reach.
/// </summary>
public class WarshipGhostLimitInfo
{
    public int id;
    public int maxLevel;
}
