/*
 * Shows one officer's experience result in a list row. Depending on itemType, it either animates
 * the experience bar after a stage battle or shows a static bar for the ship-house and upgrade
 * screens. SetItemValue stores the officer and runs Refresh, which fills every optional widget
 * that is assigned and then picks the bar mode. In stage mode Refresh starts Begin on the battle
 * report panel, which fills the bar step by step and raises the level label each time the bar
 * wraps. The tempValue field carries the experience already animated between steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CaptainExpItem : MonoBehaviour,IItemValue
{
	public UILabel labShip;
	public UILabel labNameLv;
	public UILabel labExp;
	public UIIcon icon;
	public UILabel labGetExp;
	public GameObject upgradeTip;
	public GameObject maxExpTip;
	public UISprite bg;
	public UISprite bgQ;
	public UISprite sprite_Q;
	public List<GameObject> starList;
	public UIIcon captainRankIcon;
	private Officer captain;
	public UISlider slider;
	public UISprite backGround;
	public UIIcon CountryIcon;
	/// <summary>
	/// Experience counted so far by Begin's loop; only Begin changes it.
	/// </summary>
	private float tempValue;
	BackpackController backpackController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; } }
    GuankaController guankaController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; } }
    OfficerHandler captainController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; } }
    /// <summary>
    /// Chooses which bar mode Refresh uses and whether OnSelectCaptain reacts, so it must be set
    /// before SetItemValue to take effect.
    /// </summary>
    public ExpItemType itemType = ExpItemType.Guanka;
    #region IItemValue 成员
    private string str_capName;
    public void SetItemValue(object item)
	{
		// The cast throws if item is not an Officer; every later member reads captain, so
		// SetItemValue must run first.
		captain = (Officer)item;
		Refresh();
	}
	#endregion
	
    
	float timeScale = 2;

	public void Refresh()
	{
		if (labShip != null)
		{
            if (captain.ship != null)
            {
                labShip.text = captain.ship.shipName;
            }
            else
            {
                labShip.text = string.Empty;
            }
		}

		str_capName = captain.officerInfo.name;
        // When the pool has no experience entry for the officer's current level, a config text is
        // shown instead of the gained amount.
        if (OfficerPool.GetCaptainExpInfo(captain.level) == null)
        {
            labExp.text = Config.ConfigString[663];
        }
        else
        {
            labExp.text = "+" + guankaController.captainExp;
        }

		icon.SetIcon(captain.officerInfo);
        if (bgQ)
        {
            bgQ.spriteName = Config.GetBorderSpriteName(captain.officerInfo.quality,true);
        }
		if (labGetExp != null)
		{
			labGetExp.gameObject.SetActive(true);
            labGetExp.text = "[00ff00]+" + guankaController.captainExp;
		}
		if (sprite_Q)
		{
			sprite_Q.spriteName=captain.officerInfo.GetQualitySpriteName();
		}

		if(maxExpTip)
		{
			// Example: with the player at level 30, an officer at level 40 whose currentExp equals
			// nextExp hides the gained label and shows maxExpTip. Level 39, or a partly filled
			// bar, keeps maxExpTip hidden.
			if (captain.level >= GameManager.GetInstance().GetPlayer().level + 10&&captain.currentExp==captain.nextExp)
			{
				labGetExp.gameObject.SetActive(false);
				maxExpTip.SetActive(true);
			}
			else
			{
				maxExpTip.SetActive(false);
			}
		}
        //判断是那个道具使用
        if (itemType == ExpItemType.Guanka)
        {
            // Stage mode leaves the name empty, so the labels read only "Lv." plus the level.
            str_capName = string.Empty;
            // Begin divides LastExp by the first value of this list and moves to the next value at
            // each wrap, so the list is read as the experience needed for each level, starting at
            // LastLv.
            List<float> _nextLvMax = OfficerPool.GetLvUpExp_List(captain.LastLv, captain.LastExp, guankaController.captainExp);
            BattleReportPanel _report = (BattleReportPanel)PanelManager.GetInstance().GetPanel(Config.BattleReportPanel);
            if (_report)
            {
                // The coroutine runs on the report panel, so its lifetime follows that panel
                // rather than this row.
                _report.StartCoroutine(Begin(captain.LastExp,guankaController.captainExp, _nextLvMax));
            }
        }
        else if (itemType == ExpItemType.ShipHouse)
        {
            SetValue(captain.currentExp, captain.nextExp);
        }
        else if (itemType == ExpItemType.CaptainUpgrate)
        {
            SetSliderValue(captain.currentExp, captain.nextExp);
        }
		
		
		// Shows captain.level; in stage mode Begin later rewrites this with LastLv after its
		// one-second wait.
		labNameLv.text = str_capName + "Lv." + captain.level;
		// Lights the first promotionStarlv stars; for example, 3 stars out of 5 turns on indexes 0
		// to 2.
		for (int i = 0; i < starList.Count; i++)
		{
			if (i < captain.promotionStarlv)
			{
				starList[i].SetActive(true);
			}
			else
			{
				starList[i].SetActive(false);
			}
		}

		if (CountryIcon)
		{
			NGUITools.SetActive(CountryIcon.gameObject, true);
            CountryIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(captain.officerInfo.nationality), -1, -1, -1, -1, -1);
		}
		if (captainRankIcon != null)
		{
            captainRankIcon.SetIcon(Config.CaptainRankPath + captain.captainRankInfo.icon, -1, -1, -1, -1, -1);
		}
	}

	public void OnSelectCaptain()
	{
        // Rows in stage mode ignore selection. Other modes open the use-item tip only when the
        // backpack allows an exp book on this officer, and otherwise show tip 22018.
        if (itemType != ExpItemType.Guanka)
        {
            if (backpackController.IsCaptainCanUseExpBook(captain))
            {
                TipManager.GetInstance().ShowSellAndUsePropTip(false, true, captain.id);
            }
            else
            {
                TipManager.GetInstance().ShowTip(22018);
            }
        }
	}
    

	public object GetItemValue()
	{
		return this.captain;
	}

    /// <summary>
    /// Worked example: LastValue 30, AddValue 150, Max {100, 200}. The bar starts at 0.3, and each
    /// 0.01 s step adds 0.01 to the slider and 1% of the current level's need to tempValue. About
    /// 70 steps fill the bar with 70 counted, then the level rises and the bar resets. Another 40
    /// steps of 2 reach 150 with the bar at 0.4.
    /// </summary>
    public IEnumerator Begin(float LastValue, float AddValue, List<float> Max)
    {
        yield return new WaitForSeconds(1f);
        labNameLv.text = str_capName + "Lv." + captain.LastLv;		
        if (this.slider.gameObject != null)
        {
            this.slider.gameObject.SetActive(true);
            this.backGround.gameObject.SetActive(true);
            // backGround marks where the bar started and is hidden at the first level-up.
            this.backGround.width = (int)(slider.backgroundWidget.width * LastValue / Max[0]);
            slider.value = LastValue / Max[0];
            float _tMax = 0;
            int index = 0;
            for (int i = 0; i < Max.Count; i++)
            {
                _tMax += Max[i];
            }

            // The loop also ends once this row's game object is destroyed, since Unity compares
            // destroyed objects equal to null.
            while (tempValue < AddValue && this.gameObject != null)
            {
                slider.value += 0.01f;
                tempValue += Max[index] * 0.01f;
                if (slider.value >= 1f)
                {
                    index++;
                    slider.value = 0f;
                    this.backGround.gameObject.SetActive(false);
                    captain.LastLv++;
                    labNameLv.text = str_capName + "Lv." + captain.LastLv;
                    upgradeTip.SetActive(true);
					upgradeTip.GetComponent<Animation>().Play();
                }
                yield return new WaitForSeconds(0.01f);
            }
        }
    }
	/// <summary>
	/// 设置值
	/// </summary>
	/// <param name="NowNum">当前值</param>
	/// <param name="Max">最大值</param>
	public void SetValue(float NowNum, float Max)
	{
		// Example: NowNum 40, Max 200 and a 300-pixel background give a 60-pixel fill width, while
		// the slider itself is set to empty.
		backGround.width =(int)(slider.backgroundWidget.width * NowNum / Max);
		slider.value = 0;
		labNameLv.text = str_capName + "Lv." + captain.level;
	}
			/// <summary>
	/// 设置值
	/// </summary>
	/// <param name="NowNum">当前值</param>
	/// <param name="Max">最大值</param>
	public void SetSliderValue(float NowNum, float Max)
	{
		// Plain ratio; for example, 40 of 200 gives 0.2.
		slider.value=NowNum/Max;
		labNameLv.text = str_capName + "Lv." + captain.level;
	}
}
