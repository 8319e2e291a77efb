/*
 * Maps a configured condition id to a new ICondition instance for BuffInfo to register. Each call
 * builds a fresh object. An id with no matching case returns null, so callers must handle null
 * before registering the condition.
 */
using UnityEngine;

public class ConditionFactory {


	public static ICondition CreateCondition(int conditionId){
		
		ICondition condition = null;
		
		switch (conditionId) {
		case ConditionTypeDefine.UNCONDITIONAL:
			
			condition = new Unconditional();
			
			break;
		case ConditionTypeDefine.ATTACK_RANGE_ENEMY_WARSHIP_NUMBER_BELOW:
			
			condition = new AttackRangeEnemyWarshipNumberBelow();
			
			break;
		case ConditionTypeDefine.ATTACK_RANGE_ENEMY_WARSHIP_NUMBER_MORE:
			
			condition = new AttackRangeEnemyWarshipNumberMore();
			
			break;
		case ConditionTypeDefine.IN_BUFF_SOURCE_ATTACK_RANGE:
			
			condition = new AttackRangeInBuffSource();
			
			break;

		// HP_BELOW and HP_MORE test the hp of the ship this warship is attacking, not its own hp.
		case ConditionTypeDefine.HP_BELOW:
		
				condition = new MyselfEnemyHpBelow();
			
				break;
		case ConditionTypeDefine.HP_MORE:
			
				condition = new MyselfEnemyHpMore();
			
				break;
		// The MYSELF_* ids test the warship's own hp against its hp volume.
		case ConditionTypeDefine.MYSELF_HP_BELOW:
			
				condition = new MyselfHpBelow();
			
				break;
		case ConditionTypeDefine.MYSELF_HP_MORE:
			
				condition = new MyselfHpMore();
			
				break;
		// The FRIENDLY_* ids pass when any friend within attack range meets the hp test.
		case ConditionTypeDefine.FRIENDLY_HP_BELOW:
			
				condition = new FriendlyHpBelow();
			
				break;
		case ConditionTypeDefine.FRIENDLY_HP_MORE:
			
				condition = new FriendlyHpMore();
			
				break;
		case ConditionTypeDefine.ATTACK_RANGE_FRIEND_WARSHIP_NUMBER_MORE:
			
				condition = new AttackRangeFriendlyWarshipNumberMore();
			
				break;
		case ConditionTypeDefine.ATTACK_RANGE_FRIEND_WARSHIP_NUMBER_BELOW:
			
				condition = new AttackRangeFriendlyWarshipNumberBelow();
			
				break;
		case ConditionTypeDefine.ATTACK_BE_ENEMY_WARSHIP_HIT:
			
				condition = new AttackBeEnemyHit();
			
				break;
		case ConditionTypeDefine.ATTACK_HIT_ENEMY_WARSHIP:
			
				condition = new AttackHitEnemy();
			
				break;
		}
		return condition;
	}
}
