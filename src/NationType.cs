/// <summary>
/// Byte-backed nations numbered 1 to 5, so the default value 0 is unnamed.
/// </summary>
public enum NationType : byte
{
    JAPAN = 1,
    GERMANY = 2,
    UK = 3,
    USA = 4,
    RUSS =5,
}
