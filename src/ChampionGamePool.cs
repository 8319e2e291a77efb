/// <summary>
/// The Data/championGame table, read at start.
/// </summary>
public class ChampionGamePool : IdTablePool<ChampionGamePool>
{
    public ChampionGamePool() : base("Data/championGame")
    {
    }
}
