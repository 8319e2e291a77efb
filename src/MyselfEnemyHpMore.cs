/// <summary>
/// Triggers when the current attack target's hp is strictly above value ten-thousandths of its hp
/// volume. A missing ship or target gives false. For example, value 5000 with volume 1000 needs hp
/// above 500.
/// </summary>
public class MyselfEnemyHpMore :ICondition
{
    public MyselfEnemyHpMore()
    {
    }

	public bool  IsTrigger (AbsWarship warship , BuffTriggerConditionInfo buffTriggerConditionInfo , AbsFightBuff buff) {

		if(warship.warShip == null) return false;

		WarShip w = warship.warShip.hitTarget;
		
		if(w == null) return false;

		bool  flag = false;

		if(w.shipData.GetMyFightProperty().hp > w.shipData.GetFightProperty().hpVolume *buffTriggerConditionInfo.value/10000){
				
				flag = true;
		}
		
		return flag;
	}
}
