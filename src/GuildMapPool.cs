/// <summary>
/// The Data/guildMap table, read at start.
/// </summary>
public class GuildMapPool : IdTablePool<GuildMapPool>
{
    public GuildMapPool() : base("Data/guildMap")
    {
    }
}
