/*
 * Triggers when at least the threshold number of friendly ships are within the warship's attack
 * range. A warship with no scene ship gives false.
 */
using System.Collections.Generic;

public class AttackRangeFriendlyWarshipNumberMore :ICondition
{
    public AttackRangeFriendlyWarshipNumberMore()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {
		
		WarShip w = warship.warShip;
		if (w != null) {
			
			List<WarShip> ships = w.GetFriendByAttackRange ();
			
			// Inclusive comparison, so a count equal to value triggers.
			return ships.Count >= buffTriggerConditionInfo.value; 
		}
		return false;
	}
}
