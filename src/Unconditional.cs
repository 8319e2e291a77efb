/*
 * Condition that always triggers, whatever the warship, threshold or buff.
 */
using UnityEngine;

public class Unconditional :ICondition
{
    public Unconditional()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {
		
		return true;
	}
}
