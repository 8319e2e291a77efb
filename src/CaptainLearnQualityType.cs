/// <summary>
/// Byte-backed grades ordered from S_PLUS = 1 down to A = 4, the reverse of CaptainQualityType's
/// numbering.
/// </summary>
public enum CaptainLearnQualityType : byte
{
    S_PLUS = 1,
    S = 2,
    S_MINUS = 3,
    A = 4,
}
