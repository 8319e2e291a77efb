/// <summary>
/// Ids of the Data/tip rows the code shows by name.
/// </summary>
public static class TipEnum
{
    public const int ARENA_LIMIT = 50030;
    public const int ARENA_NO_MAN = 50031;
}
