/// <summary>
/// Idle is 1 and combat is 2.
/// </summary>
public enum ShipTeamState {
    Idle=1,//空闲态
    Cantonment=2//战斗态
}
