/*
 * Triggers when fewer friendly ships than the threshold value are within the warship's attack
 * range. A warship with no scene ship gives false.
 */
using System.Collections.Generic;
using System;

public class AttackRangeFriendlyWarshipNumberBelow :ICondition
{
    public AttackRangeFriendlyWarshipNumberBelow()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {
		
		WarShip w = warship.warShip;
		if (w != null) {
			
			List<WarShip> ships = w.GetFriendByAttackRange ();
			
			// Strictly less: with value 2, one friend triggers and two do not.
			return ships.Count < buffTriggerConditionInfo.value;  
		}
		return false;
	}
}
