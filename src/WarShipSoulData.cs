/// <summary>
/// A warship's soul (one of WarshipInfo.warshipGhostIdLists, which keys it) and the level it has
/// reached; 0 until the server sends it.
/// </summary>
public class WarShipSoulData
{
    public byte level;
}
