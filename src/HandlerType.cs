/// <summary>
/// Handler ids. A member without an explicit value takes the previous value plus one. WARSHIP = 1
/// carries CURRENCY through Notice to 2 through 14. Friend restarts the count at 16, so Honor is 17
/// and MISSION is 20. PVP = 23 continues through ShopNew = 40, and the explicit values 41 to 52
/// follow. No member has the value 15, 21 or 22.
/// </summary>
public enum HandlerType
{
    WARSHIP = 1,
    CURRENCY,
    BATTLE,
    Officer,
    ShipBluePrints,
    Skill, 
    School,
    ShipHouse, 
    CHAT, 
    MAIL, 
    Shop, 
    Prop,
    BUILDING,
    Notice,
    Friend = 16, 
    Honor,
    GUIDE,
    GUANKA, 
    MISSION,
    PVP=23,
    PLOT,
    Backpack,
    Arena, 
    Sailor, 
    Institute, 
    ACTIVITY,
    CLIMBING_TOWER,
    ChongZhi, 
    Guild, 
    LIMIT_ACTIVITY,
    Rank, 
    MILITARY_RANK, 
    WorldBoss, 
    Fund, 
    ArtBook, 
    ShipFactory,
    ShopNew,
    VIP=41,
    LimitCaptain=42,
    ChampionGame=43,
    ResourceGuanka=44,
    GuildGuanka = 45,
    Medal = 46,
    CrossServerWar = 47,
    GmOnline = 48,
    ActiveRreward = 49,
    CrossNationUnionWar = 50 ,
    LimitActivityStoreRanking = 51,
    ShareMission = 52
}
