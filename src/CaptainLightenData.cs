
/// <summary>
/// Holds one recruit type's id and lit flag, and prices that recruit from SchoolHandler's cost
/// data: diamonds for one or ten recruits, otherwise gold. IsLighten is true only when the sign
/// byte is 1. When no cost data is found, the result is a new Currency with its default values.
/// </summary>
public class CaptainLightenData
{
	public byte lightenTypeId;

		
	public byte lightenSign;

		
	public Currency GetCurrency(bool isUseDiamond = false, bool isTenRecruit = false)
	{
		CaptainRecruitCostData captainRecruitCost = this.schoolController.GetCaptainRecruitCostData(this.lightenTypeId);
		Currency currency = new Currency();
		if (captainRecruitCost != null)
		{
			if (isUseDiamond)
			{
				currency.type = Currency.CURRENCY_TYPE.DIAMOND;
				if (isTenRecruit)
				{
					currency.restAmount = captainRecruitCost.tenCostDiamond;
				}
				else
				{
					currency.restAmount = captainRecruitCost.oneCostDiamond;
				}
			}
			else
			{
				currency.type = Currency.CURRENCY_TYPE.GOLD;
				currency.restAmount = captainRecruitCost.costGold;
			}
		}
		return currency;
	}

		
	public bool IsLighten
	{
		get
		{
			return this.lightenSign == 1;
		}
	}

		
	private SchoolHandler schoolController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
		}
	}
}
