/// <summary>
/// The parts of a warship that can be hit and upgraded; the server sends them as a byte.
/// </summary>
public enum UnitType : byte
{
    MAINGUN = 1,
    COMMANDERTOWER = 2,
    BOILER = 3,
    RADAR = 4,
    WARSHIPISLAND = 5,
}
