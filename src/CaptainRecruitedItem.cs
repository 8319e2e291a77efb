/*
 * Shows one recruited captain as a grid cell with name, icon, quality sprite and border, and opens
 * the school panel's detail view when clicked. SetItemValue with null only blanks the name; the
 * previously stored captain is kept and is still what a click shows.
 */
using UnityEngine;

public class CaptainRecruitedItem : MonoBehaviour {
	public UILabel  nameLabel;    
	public UISprite bg;
	public CaptainIcon Icon_captian;
	private Officer captain;
	public GameObject flash;

	public UISprite sprQuality;
	public bool isShowFlash = false;
	public UISprite spriteBorder;

	public void SetItemValue(object item) {
		if (item != null) 
		{
			captain = (Officer)item;
			Refresh();
		} 
		else 
		{
			nameLabel.text =string.Empty;
		}
	}
	
	void Start()
	{
		UIEventListener.Get(gameObject).onClick = delegate { ShowDetail(); };
	}

	public object GetItemValue() {
		return captain;
	}

	public void ShowDetail(){
			SchoolPanel.GetInstance().ShowDetail(captain);
	}

	public void Refresh()
	{
		// Only nameLabel is null-checked; the icon and sprites are assumed to be assigned.
		if(nameLabel != null){ nameLabel.text = captain.officerInfo.name;}
		Icon_captian.SetValue(captain.officerInfo,captain.promotionStarlv,captain.rankLv);

		
		sprQuality.spriteName = captain.officerInfo.GetQualitySpriteName();
		spriteBorder.spriteName = Config.GetBorderSpriteName(captain.officerInfo.quality, true);
		// Refresh hides the flash unless isShowFlash is set; ShowFlash can turn it on afterwards.
		if (isShowFlash == false)
		{
			HideFlash();
		}
	}


	public void ShowFlash()
	{
		if (flash)
		{
			flash.SetActive(true);
		}
	}
	public void HideFlash()
	{
		if (flash)
		{
			flash.SetActive(false);
		}
	}

	SchoolHandler schoolController{
		get{
			return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
		}
	}
}
