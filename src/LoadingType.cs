/// <summary>
/// Ids of the waits LoadingControl counts; callers also pass their own numbers.
/// </summary>
public static class LoadingType
{
    public const int Type_MainMenu = 1;
}
