/// <summary>
/// Byte-backed states CLOSE = 1, OPEN = 2 and PASS = 3, so the value 0 is unnamed.
/// </summary>
public enum GuankaState : byte
{
    CLOSE = 1,
    OPEN = 2,
    PASS = 3,
}
