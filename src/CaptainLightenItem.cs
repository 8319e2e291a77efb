/*
 * Drives one recruit card for a LightenRecruitType. SetItemValue takes a CaptainLightenData, and
 * Refresh shows the gold cost, swaps between the light and recruit buttons, runs the animation,
 * and picks border and portrait sprites by type, lit state and account area. The On... handlers
 * check the lit state, the school panel's auto state or the currency before calling
 * SchoolHandler.ApplySpecialRecruit. Each recruit method sends its own fixed code.
 */
using UnityEngine;

public class CaptainLightenItem : MonoBehaviour, IItemValue
{
	private const string NORMAL_BORDER = "junxiao_renwu1";

	private const string LIGHTEN_BORDER = "junxiao_renwu2";

	private const string NOLIGHTEN_BORDER = "junxiao_renwu3";

	private const string first = "junxiao_1_1";

	private const string second = "junxiao_2_1";

	private const string second_light = "junxiao_2_2";

	private const string third = "junxiao_3_1";

	private const string third_light = "junxiao_3_2";

	private const string four = "junxiao_4_1";

	private const string four_light = "junxiao_4_2";

	private const string captain1 = "C_J_100";

	private const string captain2 = "C_G_04";

	private const string captain3 = "C_E_03";

	private const string captain4 = "C_A_01";

		
	/// <summary>
	/// Chosen per card; Refresh picks the sprites and the special-card cost layout from it.
	/// </summary>
	public LightenRecruitType lightenType;

		
	public UILabel labCost;

		
	public UISprite sprCurrency;

		
	public GameObject buttonSpecial;

		
	public GameObject recruitButton;

		
	public UILabel labCostOne;

		
	public Animation ani;

		
	public GameObject lightButton;

		
	public UIIcon border;

		
	public UIIcon captianIcon;

		
	public GameObject arrow;

		
	public GameObject originalCost;

		
	public UILabel originalLabel;

		
	/// <summary>
	/// Set by SetItemValue. While it is null, Refresh skips the cost, buttons and border.
	/// </summary>
	private CaptainLightenData captainLightenData;

		
	private SchoolHandler schoolController
	{
		get
		{
			return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
		}
	}

		
	private CurrencyController currencyController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
		}
	}

		
	private LimitActivityController limitActivityController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
		}
	}

		
	public void SetItemValue(object item)
	{
		this.captainLightenData = (CaptainLightenData)item;
		this.Refresh();
	}

		
	public object GetItemValue()
	{
		return this.captainLightenData;
	}

		
	public void SetItemValueNull()
	{
	}

		
	private void Refresh()
	{
		if (this.captainLightenData != null)
		{
			// The main cost label always shows the gold price.
			Currency currency = this.captainLightenData.GetCurrency(false, false);
			this.labCost.text = currency.restAmount.ToString();
			this.sprCurrency.spriteName = currency.spriteName;
			if (this.captainLightenData.IsLighten)
			{
				// A lit card restarts the animation if it has stopped, and shows the light button
				// in place of the recruit button.
				if (this.ani != null)
				{
					this.ani.enabled = true;
				}
				if (this.ani != null && !this.ani.isPlaying)
				{
					this.ani.Play();
				}
				if (this.lightButton)
				{
					NGUITools.SetActive(this.lightButton, true);
					if (this.recruitButton != null)
					{
						NGUITools.SetActive(this.recruitButton, false);
					}
				}
                // America-area accounts get a border per type and the arrow on middle and advanced
                // cards; elsewhere, every lit type except PRIMARY shares one border.
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
				{
					if (this.lightenType == LightenRecruitType.PRIMARY)
					{
						this.border.SetIcon("Captain/junxiao_1_1", -1, -1, -1, -1, -1);
					}
					if (this.lightenType == LightenRecruitType.MIDDLE)
					{
						this.border.SetIcon("Captain/junxiao_2_2", -1, -1, -1, -1, -1);
						if (this.arrow)
						{
							this.arrow.SetActive(true);
						}
					}
					if (this.lightenType == LightenRecruitType.ADVANCED)
					{
						this.border.SetIcon("Captain/junxiao_3_2", -1, -1, -1, -1, -1);
						if (this.arrow)
						{
							this.arrow.SetActive(true);
						}
					}
					if (this.lightenType == LightenRecruitType.SPECIAL)
					{
						this.border.SetIcon("Captain/junxiao_4_2", -1, -1, -1, -1, -1);
					}
				}
				else if (this.lightenType != LightenRecruitType.PRIMARY)
				{
					this.border.SetIcon("Captain/junxiao_renwu2", -1, -1, -1, -1, -1);
				}
				else
				{
					this.border.SetIcon("Captain/junxiao_renwu1", -1, -1, -1, -1, -1);
				}
			}
			else
			{
				// On an unlit card, the animation is disabled only if it was playing.
				if (this.ani != null && this.ani.isPlaying)
				{
					this.ani.enabled = false;
				}
				// Non-special cards show the recruit and special buttons and clear the one-recruit
				// cost. The special card instead shows its free count when dimFreeNum > 0,
				// otherwise the one-recruit diamond price.
				if (this.lightenType != LightenRecruitType.SPECIAL)
				{
					NGUITools.SetActive(this.lightButton, false);
					if (this.recruitButton != null)
					{
						NGUITools.SetActive(this.recruitButton, true);
					}
					NGUITools.SetActive(this.buttonSpecial, true);
					if (this.labCostOne != null)
					{
						this.labCostOne.text = string.Empty;
					}
				}
				else
				{
					Currency currency2 = this.captainLightenData.GetCurrency(true, false);
					if (this.schoolController.dimFreeNum > 0)
					{
						this.labCostOne.text = Config.ConfigString[110] + "x" + this.schoolController.dimFreeNum;
					}
					else
					{
						this.labCostOne.text = currency2.restAmount.ToString();
					}
					Currency currency3 = this.captainLightenData.GetCurrency(true, true);
				}
                // Unlit borders follow the same area split, with the arrow hidden.
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
				{
					if (this.lightenType == LightenRecruitType.PRIMARY)
					{
						this.border.SetIcon("Captain/junxiao_1_1", -1, -1, -1, -1, -1);
					}
					if (this.lightenType == LightenRecruitType.MIDDLE)
					{
						this.border.SetIcon("Captain/junxiao_2_1", -1, -1, -1, -1, -1);
						if (this.arrow)
						{
							this.arrow.SetActive(false);
						}
					}
					if (this.lightenType == LightenRecruitType.ADVANCED)
					{
						this.border.SetIcon("Captain/junxiao_3_1", -1, -1, -1, -1, -1);
						if (this.arrow)
						{
							this.arrow.SetActive(false);
						}
					}
					if (this.lightenType == LightenRecruitType.SPECIAL)
					{
						this.border.SetIcon("Captain/junxiao_4_1", -1, -1, -1, -1, -1);
					}
				}
				else if (this.lightenType == LightenRecruitType.MIDDLE || this.lightenType == LightenRecruitType.ADVANCED)
				{
					this.border.SetIcon("Captain/junxiao_renwu3", -1, -1, -1, -1, -1);
				}
				else
				{
					this.border.SetIcon("Captain/junxiao_renwu1", -1, -1, -1, -1, -1);
				}
			}
		}
		// The portrait depends only on the type and is set even when no data is assigned.
		if (this.captianIcon != null)
		{
			if (this.lightenType == LightenRecruitType.PRIMARY)
			{
				this.captianIcon.SetIcon("Captain/C_J_100", -1, -1, -1, -1, -1);
			}
			if (this.lightenType == LightenRecruitType.MIDDLE)
			{
				this.captianIcon.SetIcon("Captain/C_G_04", -1, -1, -1, -1, -1);
			}
			if (this.lightenType == LightenRecruitType.ADVANCED)
			{
				this.captianIcon.SetIcon("Captain/C_E_03", -1, -1, -1, -1, -1);
			}
			if (this.lightenType == LightenRecruitType.SPECIAL)
			{
				this.captianIcon.SetIcon("Captain/C_A_01", -1, -1, -1, -1, -1);
			}
		}
	}

		
	public void AnimationFinish()
	{
	}

		
	/// <summary>
	/// If the school panel is open and CheckAutoState is true, the panel starts its own recruit
	/// flow instead of sending a primary recruit.
	/// </summary>
	public void OnPrimaryRecruit()
	{
		SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
		if (schoolPanel != null && schoolPanel.CheckAutoState())
		{
			schoolPanel.StartRecruitCaptain();
			return;
		}
		this.PrimaryRecruit();
	}

		
	public void PrimaryRecruit()
	{
		this.schoolController.ApplySpecialRecruit(0);
	}

		
	/// <summary>
	/// Works only on a lit card, then makes the same auto-state check as OnPrimaryRecruit.
	/// </summary>
	public void OnMiddleRecruit()
	{
		if (this.captainLightenData.IsLighten)
		{
			SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
			if (schoolPanel != null && schoolPanel.CheckAutoState())
			{
				schoolPanel.StartRecruitCaptain();
				return;
			}
			this.MiddleRecruit();
		}
	}

		
	public void MiddleRecruit()
	{
		this.schoolController.ApplySpecialRecruit(1);
	}

		
	/// <summary>
	/// Follows the same rule as OnMiddleRecruit, for the advanced recruit.
	/// </summary>
	public void OnAdvancedRecruit()
	{
		if (this.captainLightenData.IsLighten)
		{
			SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
			if (schoolPanel != null && schoolPanel.CheckAutoState())
			{
				schoolPanel.StartRecruitCaptain();
				return;
			}
			this.AdvancedRecruit();
		}
	}

		
	public void AdvancedRecruit()
	{
		this.schoolController.ApplySpecialRecruit(2);
	}

		
	public void OnSpecialRecruitOne()
	{
		// With free recruits left, no diamonds are checked. Otherwise UseCurrency gets the
		// one-recruit price, this object and the name SpecialRecruitOne, and the recruit is sent
		// here only if it returns true.
		Currency currency = this.captainLightenData.GetCurrency(true, false);
		if (this.schoolController.dimFreeNum <= 0)
		{
			if (this.currencyController.UseCurrency(currency.type, currency.restAmount, base.gameObject, "SpecialRecruitOne"))
			{
				this.SpecialRecruitOne();
			}
		}
		else
		{
			this.SpecialRecruitOne();
		}
	}

		
	public void SpecialRecruitOne()
	{
		this.schoolController.ApplySpecialRecruit(4);
	}

		
	public void OnSpecialRecruitTen()
	{
		// The ten recruit always charges the ten-recruit diamond price; free recruits are not used
		// for it.
		Currency currency = this.captainLightenData.GetCurrency(true, true);
		if (this.currencyController.UseCurrency(currency.type, currency.restAmount, base.gameObject, "SpecialRecruitTen"))
		{
			this.SpecialRecruitTen();
		}
	}

		
	public void SpecialRecruitTen()
	{
		this.schoolController.ApplySpecialRecruit(5);
	}

		
	/// <summary>
	/// Checks only the lit state; no cost is checked here.
	/// </summary>
	public void OnSpecialRecruitGold()
	{
		if (this.captainLightenData.IsLighten)
		{
			this.SpecialRecruitGold();
		}
	}

		
	public void SpecialRecruitGold()
	{
		this.schoolController.ApplySpecialRecruit(3);
	}
}
