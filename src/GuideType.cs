/// <summary>
/// Guide ids with implicit values from Guanka = 0 to CaptainRank = 31, so each number depends only
/// on declaration order. Inserting or reordering a member shifts every later value, which breaks
/// any stored or transmitted numbers.
/// </summary>
public enum GuideType
{
    Guanka,
    WarshipReform,
    Mine,
    Mission,
    /// <summary>
    /// 得到
    /// </summary>
    FightAgain1,
    CaptianSkill,
    /// <summary>
    /// 解放更多空间
    /// </summary>
    FightAgain2,
    BluePrints, 
    CaptainSchool,
    ShipHouse,
    /// <summary>
    /// 经验卡
    /// </summary>
    FightAgain3,
    FightAgain4,
    FightAgain5,
    UseSkill2,
    ResourceShip,
    Guild,
    Friend,
    Shop,
    Mine_Steel,
    Institute,
    UseSkill,
    ResourceBuilding,
    Medal,
    ClimbingTower,
    Sailor,
    Arena,
    Factory,
    GeneralSoulShop,
    CaptainPromotion,
    MilitaryRank,
    ResourceCaptain,
    CaptainRank
}
