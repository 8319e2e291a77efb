using UnityEngine;

/// <summary>
/// Condition ids from configuration. HP thresholds are in ten-thousandths of max hp, so 5000 means
/// 50%.
/// </summary>
public class ConditionTypeDefine {
	
	/// <summary>
	/// The unconditional.
	/// 无条件
	/// </summary>
	public const int UNCONDITIONAL = 1001;
	
	/// <summary>
	/// The myself hp below1.
	/// 自身生命值低于
	/// </summary>
	public const int MYSELF_HP_BELOW = 1002;
	
	/// <summary>
	/// The myself hp more1.
	/// 自己生命值大于
	/// </summary>
	public const int MYSELF_HP_MORE = 1003;
	
	/// <summary>
	/// The hp below2.
	/// 自己攻击单位生命值低于
	/// </summary>
	public const int HP_BELOW = 1004;
	
	/// <summary>
	/// The hp more2.
	/// 自己攻击单位生命值大于
	/// </summary>
	public const int HP_MORE = 1005;
	
	/// <summary>
	/// The friendly hp below3.
	/// 攻击范围内局部舰队HP低于
	/// </summary>
	public const int FRIENDLY_HP_BELOW = 1006;
	
	/// <summary>
	/// The friendly hp more3.
	/// 攻击范围内局部舰队HP大于
	/// </summary>
	public const int FRIENDLY_HP_MORE = 1007;
	
	/// <summary>
	/// The attack range friend warship number less.
	/// 攻击范围内局部舰队船只小于
	/// </summary>
	public const int ATTACK_RANGE_FRIEND_WARSHIP_NUMBER_BELOW = 1008;
	
	/// <summary>
	/// The attack range friend warship number more.
	/// 攻击范围内局部舰队船只大于
	/// </summary>
	public const int ATTACK_RANGE_FRIEND_WARSHIP_NUMBER_MORE = 1009;
	
	/// <summary>
	/// The attack range enemy warship number less.
	/// 攻击范围内敌方船只小于
	/// </summary>
	public const int ATTACK_RANGE_ENEMY_WARSHIP_NUMBER_BELOW = 1010;
	
	/// <summary>
	/// The attack range enemy warship number more.
	/// 攻击范围内敌方船只大于
	/// </summary>
	public const int ATTACK_RANGE_ENEMY_WARSHIP_NUMBER_MORE = 1011;
	
	/// <summary>
	/// The i n_ buf f_ source_ attac k_ range.
	/// buff来源攻击范围内
	/// </summary>
	public const int IN_BUFF_SOURCE_ATTACK_RANGE = 1012;
	
	/// <summary>
	/// Checks the ship's IsAttack flag.
	/// </summary>
	public const int ATTACK_HIT_ENEMY_WARSHIP = 1013;
	
	/// <summary>
	/// Checks the ship's IsBeAttack flag.
	/// </summary>
	public const int ATTACK_BE_ENEMY_WARSHIP_HIT = 1014;
}
