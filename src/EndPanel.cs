/// <summary>
/// Panel targets with implicit values 0 to 11, so Normal = 0 is the default.
/// </summary>
public enum EndPanel
{
    Normal,
    ShipHouseRift,
    ShipHouseDetail,
    ShipHouseTeam,
    CaptainSchool,
    BluePrints,
    CaptainSkill,
    SailorLvUp,
    Institute,
    ShipHouse,
    SailorDetail,
    CaptainDetail
}
