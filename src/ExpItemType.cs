/// <summary>
/// Experience item kinds numbered 1 to 3, so the value 0 names no member.
/// </summary>
public enum ExpItemType
{
    Guanka = 1,
    ShipHouse = 2,
    CaptainUpgrate = 3,
}
