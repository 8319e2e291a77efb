/// <summary>
/// Byte-backed box tiers; NONE = 0 is the default and GOLD starts at 1.
/// </summary>
public enum BoxType : byte
{
    NONE = 0,
    GOLD = 1,
    SILVER = 2,
    COPPER = 3,
    VIP = 4,
}
