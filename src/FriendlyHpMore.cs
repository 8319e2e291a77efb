/*
 * Triggers when any friendly ship within attack range has hp above value ten-thousandths of its hp
 * volume. A warship without a scene ship gives false.
 */
using System.Collections.Generic;

public class FriendlyHpMore : ICondition
{
    public FriendlyHpMore()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {

		WarShip w = warship.warShip;

		if(w == null) return false;

		List<WarShip> ships =  w.GetFriendByAttackRange() ;

		bool  flag = false;

		foreach(WarShip ws in ships){

				// With value 8000 and hpVolume 1000, hp 801 triggers and hp 800 does not.
				if(ws.shipData.GetFightProperty().hp > ws.shipData.GetFightProperty().hpVolume *buffTriggerConditionInfo.value/10000){

					flag = true;
			}

		}
		return flag;
	}
}
