using UnityEngine;

/// <summary>
/// Numeric ids for buff effect properties. These values are compared against effectPropertyId, so
/// changing a number changes which property a buff affects.
/// </summary>
public class BuffEffectPropertyDefine
{
    /// <summary>
    /// 物理伤害,就是特效克制伤害？
    /// </summary>
    public const int physicalDamage = 1;
    /// <summary>
    /// 伤害
    /// </summary>
    public const int damage = 2;
    /// <summary>
    /// 生命
    /// </summary>
    public const int Health = 3;
    /// <summary>
    /// 生命百分比
    /// </summary>
    public const int HealthVolume = 4;
    /// <summary>
    /// 攻击力
    /// </summary>
    public const int attackPower = 5;

    /// <summary>
    /// 开火
    /// </summary>
    public const int fireInterval = 7;
    /// <summary>
    /// 移动速度
    /// </summary>
    public const int moveSpeed = 8;
    /// <summary>
    /// 范围
    /// </summary>
    public const int range = 9;
    /// <summary>
    /// 闪避
    /// </summary>
    public const int shanBi = 25;
    /// <summary>
    /// 命中
    /// </summary>
    public const int mingZhong = 26;
    /// <summary>
    /// 暴击倍数
    /// </summary>
    public const int critMulti = 27;

    /// <summary>
    /// 抗暴伤倍数
    /// </summary>
    public const int kangCritMulti = 28;


    /// <summary>
    /// 全属性加攻
    /// </summary>
    public const int addAllProperties = 13;

    /// <summary>
    /// 主炮加攻
    /// </summary>
    public const int addMainGunDamage = 14;

    /// <summary>
    /// 塔楼加攻
    /// </summary>
    public const int addCommanderTowerDamage = 15;

    /// <summary>
    /// 锅炉加攻
    /// </summary>
    public const int addBoilerDamage = 16;

    /// <summary>
    /// 雷达加攻
    /// </summary>
    public const int addRadarDamage = 17;

    /// <summary>
    /// 舰岛加攻
    /// </summary>
    public const int addWarshipIslandDamage = 18;

    /// <summary>
    /// 主炮免攻
    /// </summary>
    public const int resistMainGunDamage = 19;

    /// <summary>
    /// 塔楼免攻
    /// </summary>
    public const int resistCommanderTowerDamage = 20;

    /// <summary>
    /// 锅炉免攻
    /// </summary>
    public const int resistBoilerDamage = 21;

    /// <summary>
    /// 雷达免攻
    /// </summary>
    public const int resistRadarDamage = 22;

    /// <summary>
    /// 舰岛免攻
    /// </summary>
    public const int resistWarshipIslandDamage = 23;
    /// <summary>
    /// 生存几率
    /// </summary>
    public const int SURVIVERATE = 24;
    /// <summary>
    /// 对建筑加成
    /// </summary>
    public const int addToIsLandDamage = 25;
    /// <summary>
    /// 眩晕
    /// </summary>
    public const int Vertigo = 29;
    /// <summary>
    /// 怒气
    /// </summary>
    public const int rage = 31;
    /// <summary>
    /// 减伤
    /// </summary>
    public const int reduction = 32;
}
