/// <summary>
/// A guild limit row: 1 is the gold cost of creating a guild, 2 the player level it needs.
/// </summary>
public class GuildLimitInfo
{
    public int id;
    public int limitValue;
}
