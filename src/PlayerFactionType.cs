/// <summary>
/// Ids shared by a function's building and its shop: the arena is building 4 and shop 4.
/// </summary>
public static class PlayerFactionType
{
    public const int Arena = 4;
}
