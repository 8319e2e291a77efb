/// <summary>
/// Share event kinds numbered contiguously from 1 to 10, so the value 0 names no member.
/// </summary>
public enum ShareType
{
    NarmalGuanka = 1,
    HardGuanka = 2,
    ArenaFight = 3,
    CatchShip = 4,
    MilitaryRank = 5,
    GuildWar3 = 6,
    GuildWar4 = 7,
    Turntable = 8,
    Drinking = 9,
    GetNewCaptain = 10
}
