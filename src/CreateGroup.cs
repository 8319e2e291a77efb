/*
 * Guild creation form. Refresh shows the gold cost from limit entry 1, the player's gold and the
 * level requirement from limit entry 2. AppplyCreate checks the level, then the name against the
 * shielded-word pool and a length of 2 to 20. It then asks the currency controller to spend the
 * gold, handing it this object and the name Create. When that returns true it sends the creation
 * request with flag 0; Create sends it with flag 1.
 */
using UnityEngine;

public class CreateGroup : MonoBehaviour {
	
	public UIInput InputName;

	public UILabel CreateNeedNum;
	public UILabel NowHaveNum;
	public UILabel tipLabel;
	public UILabel label_lv;
	private Player player{get{return GameManager.GetInstance().GetPlayer();}}
	private CurrencyController currencyController{get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;}}
	public void Refresh()
	{
		GuildLimitInfo info0 = GuildPool.GetLimitInfo(1);
		CreateNeedNum.text = player.ToChineseK(info0.limitValue);
		NowHaveNum.text = player.ToChineseK(player.gold);
		GuildLimitInfo info1 = GuildPool.GetLimitInfo(2);
		label_lv.text = info1.limitValue.ToString();
	}

	public void AppplyCreate()
	{
		GuildLimitInfo info1 = GuildPool.GetLimitInfo(2);
		// Below the required level, tip 1634 is shown with {a} replaced by that level.
		if(player.level >= info1.limitValue)
		{
			System.Collections.Generic.List<Currency> currencyList = new System.Collections.Generic.List<Currency>();
			Currency currency = new Currency();
			currency.type = Currency.CURRENCY_TYPE.GOLD;
			GuildLimitInfo info0 = GuildPool.GetLimitInfo(1);
			currency.restAmount = info0.limitValue;
			currencyList.Add(currency);
			if(ShieldedWordPool.IsHaveShieldWorld(InputName.value))
			{
				TipManager.GetInstance().ShowTip(50015,null,null ,null,null);
				return;
			}
			
			// Both area branches run the same length check and currency call.
			if (AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
			{
				// Bounds are inclusive: a 2-character name passes, while a 21-character name fails
				// with tip 1613.
				if (InputName.value.Length > 20 || InputName.value.Length < 2)	
				{
                    TipManager.GetInstance().ShowTip(1613, null, null, null, null);
					return;
				}
				if(currencyController.UseAllCurrency(currencyList, gameObject, "Create"))
				{
					GuildAction.GetInstance().CreateGuild(InputName.value, 0);
				}
			}
			else
			{
				if (InputName.value.Length > 20 || InputName.value.Length < 2)	
				{
					TipManager.GetInstance().ShowTip(1613, null, null, null, null);
					return;
				}
				if(currencyController.UseAllCurrency(currencyList, gameObject, "Create"))
				{
					GuildAction.GetInstance().CreateGuild(InputName.value, 0);
				}
			}
		}
		else
		{
			TipInfo tip = TipPool.GetTipInfo(1634);
			tip.description = tip.description.Replace("{a}", info1.limitValue.ToString());
			TipManager.GetInstance().ShowFloatTip(tip.description);
		}
	}
	
	public void Create()
	{
        GuildAction.GetInstance().CreateGuild(InputName.value, 1);
	}
}
