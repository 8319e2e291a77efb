/// <summary>
/// Byte-backed switch states: Close = 0 is the default, followed by Open and ToUpdate.
/// </summary>
public enum FunctionShieldState : byte
{
    Close = 0,
    Open = 1,
    ToUpdate = 2
}
