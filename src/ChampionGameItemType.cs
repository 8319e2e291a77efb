/// <summary>
/// Byte-backed item kinds numbered 1 to 3, so the default value 0 is unnamed.
/// </summary>
public enum ChampionGameItemType : byte
{
    HP100 = 1,
    HP50 = 2,
    HP20 = 3,
}
