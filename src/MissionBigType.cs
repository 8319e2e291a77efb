/// <summary>
/// Mission categories numbered 1 to 5, with the same names and values as MissionType.
/// </summary>
public enum MissionBigType
{
    FightForGuanka = 1,
    BluePrint =2,
    Building = 3,
    Unit = 4,
    CaptainSchool = 5,
}
