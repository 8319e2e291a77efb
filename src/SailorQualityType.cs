/// <summary>
/// Byte-backed grades running from S = 5 down to D = 1, numbered the same way as
/// CaptainQualityType.
/// </summary>
public enum SailorQualityType : byte
{
    S = 5,
    A = 4,
    B = 3,
    C = 2,
    D = 1,
}
