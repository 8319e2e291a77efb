/*
 * Triggers when at least the threshold number of enemy ships are within attack range. A warship
 * without a scene ship gives false.
 */
using System.Collections.Generic;

public class AttackRangeEnemyWarshipNumberMore :ICondition
{
    public AttackRangeEnemyWarshipNumberMore()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {
		
		WarShip w = warship.warShip;
		if (w!= null) {
			
			List<WarShip> ships = w.GetEnemyByAttackRange ();
			
			// Inclusive: with value 3, exactly three enemies trigger.
			return ships.Count >= buffTriggerConditionInfo.value;   
		}
		return false;
	}
}
