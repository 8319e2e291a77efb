/// <summary>
/// Byte-backed ranks numbered 1 to 10, one fewer than CaptainRankType's eleven.
/// </summary>
public enum MilitaryRankType : byte
{
    ENS = 1,
    LTJG = 2,
    LT = 3,
    LCDR = 4,
    CDR = 5,
    CAPT = 6,
    RADM = 7,
    VADM = 8,
    ADM = 9,
    FADM = 10
}
