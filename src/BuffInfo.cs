/*
 * Holds one buff definition: its timing, stacking limit, target kind, trigger conditions, and
 * per-promotion-level effect lists. IsTrigger requires every registered condition to pass.
 * GetBuffEffectInfoList and GetBuffEffectInfo give the effect data for a captain's promotion
 * level, falling back to level 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BuffInfo{

	public int id;

	public string name;

	public int buffKind;

	public int activePercent;

	/// <summary>
	/// -1 marks an untimed buff. Timed buffs use a positive value and are refreshed rather than
	/// stacked.
	/// </summary>
	public float durationTime = -1;

	public float effectIntervalTime;

	public int removeStage = 1;

	/// <summary>
	/// Maximum number of copies with this id on one target, as checked by
	/// FightBuffController.canSuperposition.
	/// </summary>
	public int buffNum;

	public int buffTarget = BuffTargetDefine.ZHANJIAN;

	public string effectiveConditions;

	public string LoseEfficacy;

	public byte isBig;

	public byte addProType;

	/// <summary>
	/// Effect lists keyed by promotion level. Lookups assume keys run from 0 up without gaps.
	/// </summary>
	private Dictionary<byte,List<BuffEffectInfo>> buffEffectInfoTable = new Dictionary<byte, List<BuffEffectInfo>>();
	
	public string effectPropertyId = string.Empty;
	
	public string effectPropertyValue = string.Empty;
	
	public string effectPropertyPercent = string.Empty;

	private List<ConditionContext> contexts = new List<ConditionContext>();

	private List<ConditionContext> loseContexts = new List<ConditionContext>();

	public bool IsBig{

		get{
			return isBig == 1;
		}
	}

    public bool IsBase
    { 
        get{
            return addProType == 1;
        }
    }

	public void AddCondition(ICondition condition , BuffTriggerConditionInfo buffTriggerConditionInfo){
		
		this.contexts.Add(new ConditionContext(condition , buffTriggerConditionInfo));
	}

	/// <summary>
	/// Lose conditions are kept in loseContexts, apart from the trigger list, so IsTrigger does
	/// not require them.
	/// </summary>
	public void AddBuffLoseCondition(ICondition condition , BuffTriggerConditionInfo buffTriggerConditionInfo){
		
		this.loseContexts.Add(new ConditionContext(condition , buffTriggerConditionInfo));
	}

	public bool IsTrigger(AbsWarship warship , AbsFightBuff buff){
		
		
		// A buff with no trigger conditions never triggers.
		if(contexts == null || contexts.Count == 0) return false;
		
		bool b = true;
		
		foreach(ConditionContext context in contexts){
			
			// Every condition is evaluated, with no early exit, and the results are ANDed
			// together.
			b &= context.IsTrigger(warship,buff);
		}
		
		return b;
	}

	public void AddBuffEffectInfoTable(byte key , List<BuffEffectInfo> buffEffectInfoList){
		
		this.buffEffectInfoTable.Add(key , buffEffectInfoList);
	}

	public List<BuffEffectInfo> GetBuffEffectInfoList(byte prometionLv = 0){

		// Any level at or beyond the entry count falls back to level 0. For example, with 3
		// entries, level 5 reads key 0.
		if(prometionLv < buffEffectInfoTable.Count){
			return buffEffectInfoTable[prometionLv];
		}
		
		return buffEffectInfoTable[(byte)0];
	}

	public BuffEffectInfo GetBuffEffectInfo(int effectId , byte prometionLv ){

		List<BuffEffectInfo> infos = GetBuffEffectInfoList(prometionLv);

		foreach(BuffEffectInfo info in infos){

			// Returns the first effect whose property id matches, or null if none match.
			if(info.effectPropertyId == effectId)
				return info;
		}

		return null;
	}
}
