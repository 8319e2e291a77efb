/// <summary>
/// Triggers exactly when the warship's IsAttack flag is set; the threshold and buff are not used.
/// </summary>
public class AttackHitEnemy :ICondition
{
    public AttackHitEnemy()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {
		
		return warship.IsAttack; 
	}
}
