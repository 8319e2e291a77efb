/// <summary>
/// Resource guanka kinds numbered 1 to 3, so the value 0 names no member.
/// </summary>
public enum ResourceGuankaType
{
    ResourceForBuilding = 1,
    ResourceForShip = 2,
    ResourceForCaptain = 3
}
