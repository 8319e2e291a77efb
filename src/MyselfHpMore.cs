/// <summary>
/// Triggers when the warship's own hp is strictly above value ten-thousandths of its hp volume; for
/// example, value 5000 with volume 1000 needs hp above 500.
/// </summary>
public class MyselfHpMore :ICondition
{
    public MyselfHpMore()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {
		
		return warship.GetMyFightProperty().hp > warship.GetFightProperty().hpVolume *buffTriggerConditionInfo.value/10000;
	}
}
