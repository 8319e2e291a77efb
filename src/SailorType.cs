/// <summary>
/// Byte-backed sailor kinds: GUNNER = 1 and SEAMAN = 2.
/// </summary>
public enum SailorType : byte
{
    GUNNER = 1,
    SEAMAN = 2
}
