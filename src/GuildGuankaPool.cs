/// <summary>
/// The Data/guildGuanka table, read at start.
/// </summary>
public class GuildGuankaPool : IdTablePool<GuildGuankaPool>
{
    public GuildGuankaPool() : base("Data/guildGuanka")
    {
    }
}
