/*
 * Shows one captain offered for recruitment, or an empty slot when given null. A filled slot shows
 * name, stars, quality-tinted background, recruit fee, recruit button and icon. An empty slot
 * shows the State object, zero stars and a "0" cost. It also disables the BoxCollider, so the
 * blank slot cannot be clicked.
 */
using UnityEngine;

public class CaptainRefreshItem : MonoBehaviour ,IItemValue{
	
	public SchoolPanel academyPanel;
	public GameObject State;
	public Officer captain;
	public UILabel Costnum;
	public UIStar captainStar;
	public UIIcon uiIcon;
	public UISprite Bg;
	public  UILabel label_name;
	public GameObject Btn_Recruit;
	public GameObject Fam;
	public GameObject flash;

	public CaptainIcon Icon_Captain;
	
	CurrencyController currencyController{
		get{
			return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
		}
	}
	/// <summary>
	/// Clears the slot through the same path as SetItemValue(null).
	/// </summary>
	public void SetItemValueNull(){
		SetItemValue(null);
	}

	public void SetItemValue(object item)
	{
		captain = (Officer) item;
		
		SchoolHandler schoolController = (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
		
		if (captain != null)
		{
			label_name.text = captain.officerInfo.name;
			label_name.gameObject.SetActive(true);
			State.SetActive(false);
			GetComponent<BoxCollider>().enabled = true;
			captainStar.SetStar((int)captain.star,captain.maxStar);
			
			// Quality 5 captains get both the Fam object and the flash effect; every other quality
			// hides them.
			if(captain.officerInfo.quality == 5)
			{
				Fam.SetActive(true);
				flash.SetActive(true);
			}
			else{
				Fam.SetActive(false);
				flash.SetActive(false);
			}
			// Both branches use the same background sprite; only a filled slot tints it with the
			// quality colour.
			Bg.spriteName = "chuanku11";
			Bg.color = Config.GetColor(captain.officerInfo.quality);
			Costnum.text = captain.officerInfo.recruitFee.ToString();
			Btn_Recruit.SetActive(true);

			Icon_Captain.gameObject.SetActive(true);
            Icon_Captain.SetValue(captain.officerInfo, captain.promotionStarlv, captain.rankLv);
		}
		else
		{
			State.SetActive(true);
			
			Btn_Recruit.SetActive(false);
			label_name.gameObject.SetActive(false);
			captainStar.SetStar(0,0);
			Bg.spriteName = "chuanku11";
			Fam.SetActive(false);
			flash.SetActive(false);
			Costnum.text = "0";
			GetComponent<BoxCollider>().enabled = false;

			Icon_Captain.gameObject.SetActive(false);
		}
	}

	public object GetItemValue()
	{
		return this.captain;
	}

	public void ShowDetail()
	{
		SchoolPanel.GetInstance().ShowDetail(captain);
		
	}
}
