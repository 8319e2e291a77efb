//战斗中讲发动buff的时机分阶段
public class FightLaunchingStageDefine
{
    /// <summary>
    /// 立即
    /// </summary>
    public const int Immediate = 1;
    /// <summary>
    /// 上舰
    /// </summary>
    public const int CaptainOnShip = 2;
    /// <summary>
    /// 战斗准备
    /// </summary>
    public const int FightReady = 3;
    /// <summary>
    /// 开炮前
    /// </summary>
    public const int BeforeFire = 4;
    /// <summary>
    /// 伤害后
    /// </summary>
    public const int AfterDamage = 5;
    /// <summary>
    /// 被攻击
    /// </summary>
    public const int BeAttacked = 6;
    /// <summary>
    /// 下舰
    /// </summary>
    public const int CaptainLeftShip = 7;
    /// <summary>
    /// 死亡时
    /// </summary>
    public const int Dead = 8;
    /// <summary>
    /// 击沉准备
    /// </summary>
    public const int FightEnd = 9;
}
