/// <summary>
/// Byte-backed officer kinds NORMAL = 1 and FAMOUS = 2.
/// </summary>
public enum OfficerType : byte
{
    NORMAL = 1,
    FAMOUS = 2
}
