/// <summary>
/// Byte-backed ranking kinds numbered 5 to 9, so values below 5 are unnamed.
/// </summary>
public enum RankType : byte
{
    FightPower = 5,
    GuanKaStar = 6,
    Arena = 7,
    ClibingTower = 8,
    MilitaryRank = 9,
}
