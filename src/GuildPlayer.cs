/// <summary>
/// A guild member, or a player asking to join.
/// </summary>
public class GuildPlayer
{
    public int id;
    public string Name;
    public int Level;
    public byte IconId;
    public int Combat;
    /// <summary>
    /// New entries count as ordinary members until a position is set.
    /// </summary>
    public GuildPosition Position = GuildPosition.Normal;

    /// <summary>
    /// Any byte that is not President, VicePresident or Officer, including undefined values, falls
    /// to Member.
    /// </summary>
    public static string GetPosNameByPos(byte pos)
    {
        switch ((GuildPosition)pos)
        {
            case GuildPosition.President:
                return "President";
            case GuildPosition.VicePresident:
                return "Vice President";
            case GuildPosition.Officer:
                return "Officer";
            default:
                return "Member";
        }
    }
}
