/*
 * Triggers when the warship lies inside the attack range of the ship that cast the buff. The
 * buff's source sprite is cast to AbsWarship for this check.
 */
using UnityEngine;
public class AttackRangeInBuffSource :ICondition
{
    public AttackRangeInBuffSource()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {
		
		WarShip warShip = warship.warShip;

		WarShip sourceShip = (buff.GetSourceSprite() as AbsWarship).warShip;

        if (sourceShip.IsInAttackRange(warShip))
        {
            return true;
		}
		
		return false;
	}
}
