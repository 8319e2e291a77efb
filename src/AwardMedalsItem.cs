/*
 * Shows one prestige award row: the award name with its prestige amount, the currency cost with
 * its icon, and which of two claim buttons is visible. SetItemValue stores the AwardMedalsInfo and
 * calls Refresh, so Refresh and the click handler need that info to be set first. Both buttons
 * lead to OnAwardMedal. It checks the activity controller's isCanRewardMedal flag, charges gold
 * when the award needs it, and then asks the controller to apply the award by its id. The
 * controllers are looked up through the player on every access.
 */
using UnityEngine;

/// <summary>
/// 功勋物品实例
/// </summary>
public class AwardMedalsItem : MonoBehaviour, IItemValue
{
	/// <summary>
	/// 名称
	/// </summary>
	public UILabel labName;

	/// <summary>
	/// 金钱标签
	/// </summary>
	public UILabel costNum;

	/// <summary>
	/// 货币图标
	/// </summary>
	public UISprite sprCurrency;

	/// <summary>
	/// 领取奖励按钮
	/// </summary>
	public GameObject buttonAward;

	/// <summary>
	/// 领取奖励不可用按钮
	/// </summary>
	public GameObject buttonDisabled;


	/// <summary>
	/// 功勋数据
	/// </summary>
	private AwardMedalsInfo awardMedalsInfo;

	void Awake()
	{
		// Both the enabled and the disabled button use the same handler, so a click on the
		// disabled one reaches the tip branch in OnAwardMedal.
		UIEventListener.Get(buttonAward).onClick = go => OnAwardMedal();
		UIEventListener.Get(buttonDisabled).onClick = go => OnAwardMedal();
	}

	public void SetItemValue(object item)
	{
		awardMedalsInfo = (AwardMedalsInfo)item;
		Refresh ();
	}
	
	public object GetItemValue()
	{
		return awardMedalsInfo;
	}
	
	public void Refresh(){
		if (activityController.isCanRewardMedal) {
			buttonAward.SetActive(true);
			buttonDisabled.SetActive(false);
		}
		else {
			buttonDisabled.SetActive(true);
			buttonAward.SetActive(false);
		}
		// NGUI colour markup wraps the prestige part in yellow; e.g. name "A" with awardPrestige
		// 50 gives "A[ffff00](50" plus the configured suffix, then ")[-]".
		labName.text = awardMedalsInfo.name + "[ffff00](" + awardMedalsInfo.awardPrestige + Config.ConfigString[167] + ")[-]";
		costNum.text = Currency.ToChineseK (awardMedalsInfo.needCurrencyNum);
		
		// A temporary Currency is built only to read spriteName for the cost's type;
		// needCurrencyTypeId is cast straight to CURRENCY_TYPE.
		Currency currency = new Currency ();
		currency.type = (Currency.CURRENCY_TYPE)awardMedalsInfo.needCurrencyTypeId;
		currency.restAmount = awardMedalsInfo.needCurrencyNum;
		
		sprCurrency.spriteName = currency.spriteName;
		sprCurrency.MakePixelPerfect ();
	}

	/// <summary>
	/// 请求领取功勋
	/// </summary>
	public void OnAwardMedal(){
		if (activityController.isCanRewardMedal) {
			// Only type id 2 is charged here, as GOLD, and the claim is sent only if UseCurrency
			// returns true; any other type id sends the claim directly.
			if(awardMedalsInfo.needCurrencyTypeId ==2){
				if (currencyController.UseCurrency (Currency.CURRENCY_TYPE.GOLD, awardMedalsInfo.needCurrencyNum,base.gameObject,"AwardMedal")) {
					AwardMedal();
				}
			}
			else{
				AwardMedal();
			}
		}
		else {
			TipManager.GetInstance().ShowTip(40100);
		}
	}

	/// <summary>
	/// 领取功勋
	/// </summary>
	public void AwardMedal()
	{
		activityController.ApplyAwardMedal(awardMedalsInfo.id);
	}

	/// <summary>
	/// Not cached; each access resolves the handler from the current player.
	/// </summary>
	private CurrencyController currencyController {
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
	}
	
	private ActivityController activityController {
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
	}
}
