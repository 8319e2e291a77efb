/*
 * Triggers when fewer enemy ships than the threshold value are within the warship's attack range.
 * A warship with no scene ship gives false.
 */
using System.Collections.Generic;
using System;

public class AttackRangeEnemyWarshipNumberBelow :ICondition
{
    public AttackRangeEnemyWarshipNumberBelow()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {
		
		WarShip w = warship.warShip;

		if (w != null) {

				List<WarShip> ships = w.GetEnemyByAttackRange ();

				// Strictly less: with value 3, two enemies trigger and three do not.
				return ships.Count < buffTriggerConditionInfo.value; 

		}
		return false;
	}
}
