/// <summary>
/// Byte-backed building kinds. The values run from 1 to 17 without gaps, then continue from 20 to
/// 32. No member has the value 18 or 19, so casting either byte gives an unnamed value.
/// </summary>
public enum BuildingType : byte
{
    MAINBASE = 1,
    CAPTAINSCHOOL = 2,
    SHOP = 3,
    FIGHTHOUSE = 4,
    SHIPHOUSE = 5,
    EMPTYGUN = 6,
    BANKGUN = 7,
    ARCHIBALDGUN = 8,
    ROCKETGUN = 9,
    GOLDMINE = 10,
    STEELMINE = 11,
    OILMINE = 12,
    COLORMETALMINE = 13,
    PRECISIONPARTMINE = 14,
    BAR = 15,
    BARRACKS = 16,
    GRADUATESCHOOL = 17,
    ClimbingTower = 20,
    MilitaryRank = 21,
    ShipFactory = 22,
    WorldBoss = 23,
    CaptainPromotion = 24,
    General_Soul_Shop = 25,
    CaptainRank = 26,
    CrossServerWar = 27,
    Friend = 28,
    Guild = 29,
    Medal = 30,
    WarshipReform = 31,
    CaptainRecord = 32,
    
}
