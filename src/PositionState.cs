/// <summary>
/// State of a sailor slot in a warship cabin, as the server sends it (a byte).
/// </summary>
public enum PositionState : byte
{
    LOCK = 0,
    CAN_RECEIVE = 1,
    RECEIVED = 2,
}
