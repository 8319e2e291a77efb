/*
 * Triggers when the ship this warship is attacking has hp below value ten-thousandths of its hp
 * volume. A missing ship or missing target gives false.
 */
using UnityEngine;

public class MyselfEnemyHpBelow :ICondition
{
    public MyselfEnemyHpBelow()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {

		if(warship.warShip == null || warship.warShip.hitTarget == null)
			return false;
		WarShip w = warship.warShip.hitTarget;
		if(w == null)
			return false;
		bool  flag = false;
		// With value 3000 and hpVolume 2000, the threshold is 600, so hp 599 triggers.
		if(w.shipData.GetMyFightProperty().hp < w.shipData.GetFightProperty().hpVolume *buffTriggerConditionInfo.value/10000){
			flag = true;
		}
		return flag;
	}
}
