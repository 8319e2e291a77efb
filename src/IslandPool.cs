/// <summary>
/// The Data/island table, read at start.
/// </summary>
public class IslandPool : IdTablePool<IslandPool>
{
    public IslandPool() : base("Data/island")
    {
    }
}
