/// <summary>
/// Mission kinds numbered 1 to 5, matching MissionBigType member for member.
/// </summary>
public enum MissionType
{
    FightForGuanka = 1,
    BluePrint = 2,
    Building=3,
    Unit=4,
    CaptainSchool=5,
}
