using UnityEngine;

/// <summary>
/// Buff kind ids compared by CheckBuffKind.
/// </summary>
public class BuffKindInfo {
    /// <summary>
    /// 战斗buff类型
    /// </summary>
    public const int FightBuffIn = 1;
    /// <summary>
    /// 光环buff类型
    /// </summary>
    public const int AureoleBuff = 2;
}
