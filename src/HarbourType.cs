/// <summary>
/// Harbour kinds with a single member, NORMAL = 1.
/// </summary>
public enum HarbourType
{
    NORMAL = 1,
}
