/*
 * Draws one officer cell in the academy list, with an optional checkbox for the fire selection.
 * SetItemValue stores the officer, and Refresh shows its name, icon, border, ship and stars.
 * Refresh also ticks the checkbox when the officer is in OfficerHandler's SelectCapList; ticking
 * or unticking it then edits that list through SelectMySelf. A click either completes a
 * promote-rank pick or opens the officer's details.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CaptainForAcademyItem : MonoBehaviour, IItemValue
{
	public UILabel nameLabel;
		
	public UIIcon icon;
		
	public UISprite bg;
		
	public CaptainIcon Icon_captian;
		
	private Officer captain;
		
	public UIToggle Toggle_Check;
	/// <summary>
	/// Set by the list to show or hide the checkbox; takes effect on the next Refresh.
	/// </summary>
	public bool IsNeedFire;
	public UILabel shipLabel;

		
	public List<GameObject> starList;

		
	private SchoolPanel schoolPanel;

		
	private SchoolHandler schoolController
	{
		get
		{
			return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
		}
	}

		
	private OfficerHandler captainController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
		}
	}

		
	void Start()
	{
		// The click and checkbox handlers are registered once, when the cell starts.
		UIEventListener.Get(gameObject).onClick = delegate { ShowDetail(); };
		EventDelegate.Add(Toggle_Check.onChange, SelectMySelf);
	}

	public void SetItemValue(object item)
	{
		// A null item blanks the cell: the icon hides and the name clears, while the other widgets
		// keep their last state.
		if (item != null)
		{
			this.captain = (Officer)item;
			NGUITools.SetActive(this.icon.gameObject, true);
			this.Refresh();
			return;
		}
		this.captain = null;
		NGUITools.SetActive(this.icon.gameObject, false);
		this.nameLabel.text = string.Empty;
	}

		
	public object GetItemValue()
	{
		return this.captain;
	}

		
	public void ShowDetail()
	{
		// During a promote-rank pick, the clicked officer becomes the one to promote. The pick
		// then ends, the consume list is emptied, and the previous window returns.
		if (this.captainController.isSelectPromoteRankCaptain)
		{
			this.captainController.promoteRankOfficer = this.captain;
			this.captainController.isSelectPromoteRankCaptain = false;
			this.captainController.GetRankConsumeOfficerList().Clear();
			PanelManager.GetInstance().ShowPreviousWindow();
			return;
		}
		ManagCaptainSailorPanel managCaptainSailorPanel = PanelManager.GetInstance().GetPanel(Config.ManagCaptainSailorPanel) as ManagCaptainSailorPanel;
		if (managCaptainSailorPanel != null)
		{
			managCaptainSailorPanel.ShowDetail(this.captain);
		}
	}

		
	public void Refresh()
	{
		if (this.captain == null || this.captain.officerInfo == null)
		{
			return;
		}
		this.nameLabel.text = this.captain.officerInfo.name;
		this.Icon_captian.SetValue(this.captain.officerInfo, this.captain.promotionStarlv, this.captain.rankLv, 0, 0);
		this.bg.spriteName = Config.GetBorderSpriteName(this.captain.officerInfo.quality, true);
		if (this.IsNeedFire)
		{
			this.Toggle_Check.gameObject.SetActive(true);
		}
		else
		{
			this.Toggle_Check.gameObject.SetActive(false);
		}
		if (this.captainController.SelectCapList.Contains(this.captain))
		{
			this.Toggle_Check.value = true;
		}
		else
		{
			this.Toggle_Check.value = false;
		}
		// The ship name is prefixed with the color for the ship's level; without a ship, a fixed
		// green config string is shown.
		if (this.captain.ship != null)
		{
            if (this.shipLabel != null)
            {
                this.shipLabel.gameObject.SetActive(true);
                this.shipLabel.text = Config.GetColorFormLv(this.captain.ship.warshipInfo.lv) + this.captain.ship.shipName;
            }
		}
		else if (this.shipLabel != null)
		{
			this.shipLabel.text = Config.GetColorString(Config.e_color.green) + Config.ConfigString[14];
		}
		// The first promotionStarlv stars show: a level of 2 with five stars lights indices 0 and
		// 1.
		for (int i = 0; i < this.starList.Count; i++)
		{
            if (i < this.captain.promotionStarlv)
            {
                this.starList[i].SetActive(true);
            }
            else
            {
                this.starList[i].SetActive(false);
            }
		}
	}

		
	public void SetAcademyPanel(SchoolPanel panel)
	{
		this.schoolPanel = panel;
	}

		
	public void SelectMySelf()
	{
		if (this.Toggle_Check.value)
		{
			// Refresh sets the box from the selection too; a captain is listed once.
			if (!this.captainController.SelectCapList.Contains(this.captain))
				this.captainController.SelectCapList.Add(this.captain);
		}
		else
		{
			this.captainController.SelectCapList.Remove(this.captain);
		}
	}
}
