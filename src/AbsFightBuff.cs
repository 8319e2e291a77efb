using UnityEngine;

/// <summary>
/// Abs fight buff.
/// </summary>
public abstract class AbsFightBuff {
	
	public AbsFightBuff parentComponent;

	public int id;

	public int buffKind;

	public FightEffectState fightEffectStateId;
	
	public abstract void SetComponent(AbsFightBuff component);

	/// <summary>
	/// Balance the specified launchingStage.
	/// 战斗中buff延伸状态，下一个伤害，下一次发炮* “发炮加权”的状态很多，特殊状态有死亡时buff，沉没时buff。
	/// 发炮加权：效果：打伤害时追加buff伤害，打治疗时追加治疗
	/// </summary>
	public abstract void Balance(int launchingStage);

	public abstract MySprite GetTargetSprite();

	public abstract void SetTargetSprite(MySprite targetSprite);

	public abstract MySprite GetSourceSprite();

	public abstract void SetSourceSprite(MySprite sourceSprite);

	/// <summary>
	/// 如果有战配buff，对应分别增加战斗数值
	/// </summary>
	/// <returns><c>true</c>, if buff kind was checked, <c>false</c> otherwise.</returns>
	public abstract bool CheckBuffKind(int buffKindId) ;

	/// <summary>
	/// Removes the fight buff.
	/// 移除指定发送buff的卡牌的buff
	/// </summary>
	/// <param name="fromSprite">Source sprite.</param>
	public abstract void RemoveFightBuff(MySprite fromSprite);

	public abstract int GetCurrentTime();

	public abstract void SetCurrentTime(int currentTime);

	/// <summary>
	/// Count of nodes in the chain with this buff id; canSuperposition compares it with buffNum.
	/// </summary>
	public abstract int GetSameBuffCount(int id);
	
	/// <summary>
	/// 检查是否有该Type类型
	/// </summary>
	public abstract bool CheckFightEffectState(FightEffectState fightEffectStateId);

	/// <summary>
	/// Removes the fight buff.
	/// 移除当前buff
	/// </summary>
	public abstract void RemoveFightBuff();

	public abstract int GetUnitAmplifyDamage(UnitType unitType);

	public abstract int GetUnitResistDamage(UnitType unitType);
	
	public abstract int GetCanSurvivePro();
	
	public abstract int GetIsLandAmplifyDamage(UnitType unitType);
	
	public abstract bool IsBigBullet();
	
	public abstract void RemoveAllEffect();

	/// <summary>
	/// Returns a node with this buff id, or null; used to restart timed buffs instead of stacking
	/// them.
	/// </summary>
	public abstract AbsFightBuff GetSameBuff(int id);

}
