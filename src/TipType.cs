/// <summary>
/// Ids of tip table rows that code shows by name.
/// </summary>
public static class TipType
{
    // The selected piece composes into nothing.
    public const int TISHICANJIACANCON = 10030;
}
