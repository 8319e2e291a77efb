using UnityEngine;

/// <summary>
/// 战斗类型
/// </summary>
public enum BattleMode
{
    /// <summary>
    /// Numbering starts at 1 and skips 2 to 4, so 0, 2, 3 and 4 name no mode.
    /// </summary>
    GUANKA = 1,             //关卡
    FightDemo = 5,          //战斗DEMO
    ArenaFight = 6,         //竞技场
    ClimbingTower = 7,      //爬塔
    MilitaryRank = 8,       //军衔战
    PormeteMilitaryRank= 9, //升迁暗杀
    WorldBoss = 10,         //世界BOSS
    ShipFactory = 11,       //改造工厂木人
    ChampionGame = 12,      //锦标赛
    ResourceGuanka = 13,    //  资源关卡（军港）
    GuildGuanka =14,        //   联盟副本
    GuildWar = 15,          //   联盟战斗
    CrossServerWar = 16,    //   跨服战
    CrossNationUnionWar_Capture = 17,  //夺旗战
    CrossNationUnionWar_Attack = 18,   //进攻战
    CrossNationUnionWar_Plunder = 19,  //掠夺战
}
