/// <summary>
/// Byte-backed medal grades S = 5, A = 4 and B = 3; no lower values are named.
/// </summary>
public enum MedalType : byte
{
    S = 5,
    A = 4,
    B = 3,
}
