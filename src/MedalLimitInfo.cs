/// <summary>
/// A medal slot of the open-limit table and the player level that opens it.
/// </summary>
public class MedalLimitInfo
{
    public byte id;
    public int openNeedLv;
}
