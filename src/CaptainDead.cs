/// <summary>
/// Condition that never triggers, because it always returns false.
/// </summary>
public class CaptainDead :ICondition
{
    public CaptainDead()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {

		return false;
	}
}
