/// <summary>
/// Spell kinds numbered 0 to 2, with NORMAL = 0 as the default value.
/// </summary>
public enum CaptainSpellType
{
    NORMAL = 0,
    SPECIAL = 1,
    PROMOTE = 2,
}
