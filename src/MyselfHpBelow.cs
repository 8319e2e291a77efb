/*
 * Triggers when the warship's own hp is below value ten-thousandths of its hp volume.
 */
using UnityEngine;

public class MyselfHpBelow :ICondition
{
    public MyselfHpBelow()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {
		
		// With value 2000 and hpVolume 1500, hp below 300 triggers.
		return warship.GetMyFightProperty().hp < warship.GetFightProperty().hpVolume *buffTriggerConditionInfo.value/10000;
	}
}
