/// <summary>
/// Triggers exactly when the warship's IsBeAttack flag is set; the threshold and buff are not used.
/// </summary>
public class AttackBeEnemyHit :ICondition
{
    public AttackBeEnemyHit()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {
		
		return warship.IsBeAttack; 
	}
}
