/*
 * Triggers when at least one friendly ship within attack range has hp below the threshold share of
 * its hp volume. The threshold value is in ten-thousandths of hp volume.
 */
using System.Collections.Generic;

public class FriendlyHpBelow :ICondition
{
    public FriendlyHpBelow()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {

		WarShip w = warship.warShip;

		if(w == null) return false;

		List<WarShip> ships =  w.GetFriendByAttackRange() ;

		bool  flag = false;

		foreach(WarShip ws in ships){

				// With value 5000 and hpVolume 1000, the threshold is 500, so hp 499 triggers.
				if(ws.shipData.GetMyFightProperty().hp < ws.shipData.GetFightProperty().hpVolume *buffTriggerConditionInfo.value/10000){

					flag = true;
			}

		}
		return flag;
	}
}
