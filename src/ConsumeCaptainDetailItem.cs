/*
 * Draws one captain in a pooled list and toggles whether it is chosen for consumption. The chosen
 * state lives in the officer handler, not here. Refresh reads it back from the consume-captain
 * list when CaptainPromotePanel is active, or from the rank-consume list when SchoolPanel is
 * active, and OnClick writes to the matching list. Level, portrait, nation, quality, border, stars
 * and rank icon all come from the officer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConsumeCaptainDetailItem : MonoBehaviour, IItemValue
{
	public UIIcon captainIcon;
	public UIIcon nationIcon;
	public UILabel labLevel;
	public UISprite sprQuality;
	public UISprite sprBorder;
	public GameObject selectObj;
	public List<GameObject> starList;
	private Officer captain;
	/// <summary>
	/// Local mirror of the handler's selection, flipped by OnClick.
	/// </summary>
	private bool isSelected;
	public UIIcon captainRankIcon;      //军长军阶图标

	private OfficerHandler captainController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
		}
	}

	public void SetItemValue(object item)
	{
		captain = (Officer)item;
		Refresh();
	}

	public object GetItemValue()
	{
		return captain;
	}

	public void Refresh()
	{
		labLevel.text = "LV" + captain.level;
		captainIcon.SetIcon(captain.officerInfo);
		nationIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(captain.officerInfo));
		sprQuality.spriteName = captain.officerInfo.GetQualitySpriteName();
		sprBorder.spriteName = Config.GetBorderSpriteName(captain.officerInfo.quality, true);
		for(int i = 0; i < starList.Count; i++)
		{
			if(i < captain.promotionStarlv)
			{
				starList[i].SetActive(true);
			}
			else
			{
				starList[i].SetActive(false);
			}
		}

		// If neither panel is active, isSelected and the marker keep their previous values.
		CaptainPromotePanel panel = PanelManager.GetInstance().GetPanel(Config.CaptainPromotePanel) as CaptainPromotePanel;
		if(panel != null && panel.gameObject.activeSelf)
		{
			if(captainController.GetConsumeCaptainList(captain.infoId).Contains(captain))
			{
				isSelected = true;
				selectObj.SetActive(true);
			}
			else
			{
				isSelected = false;
				selectObj.SetActive(false);
			}
		}
		SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
		if (schoolPanel != null && schoolPanel.gameObject.activeSelf)
		{
			if(captainController.GetRankConsumeOfficerList().Contains(captain))
			{
				isSelected = true;
				selectObj.SetActive(true);
			}
			else
			{
				isSelected = false;
				selectObj.SetActive(false);
			}
		}

        if (captainRankIcon != null)
        {
            captainRankIcon.SetIcon(Config.CaptainRankPath + captain.captainRankInfo.icon);
        }
	}

	public void OnClick()
	{
		CaptainPromotePanel panel = PanelManager.GetInstance().GetPanel(Config.CaptainPromotePanel) as CaptainPromotePanel;
		// Flips the local state before deciding where to record it: the consume-captain list when
		// CaptainPromotePanel is active, otherwise the rank-consume list.
		isSelected = !isSelected;
		selectObj.SetActive(isSelected);
		if(isSelected)
		{
			if(panel == null || !panel.gameObject.activeSelf)
			{
				captainController.AddRankConsumeOfficer(captain);
			}
			else
			{
				captainController.AddConsumeCaptain(captain);
			}
		}
		else
		{
			if(panel == null || !panel.gameObject.activeSelf)
			{
				captainController.RemoveRankConsumeOfficer(captain);
			}
			else
			{
				captainController.RemoveConsumeCaptain(captain);
			}
		}
	}
}
