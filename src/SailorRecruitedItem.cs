/*
 * Shows one recruited sailor as a grid cell with quality sprite, icon texture, type sprite and
 * border. A click stores the sailor as the sailor controller's current selection before the school
 * panel opens its detail view. SetItemValue ignores null and keeps the previous sailor.
 */
using UnityEngine;

public class SailorRecruitedItem : MonoBehaviour {
	public UISprite sprSailorQuality;
	public UITexture icon;
	public UISprite bg;
	public UISprite spriteType;
	public GameObject flash;
	private SailorData sailorData;
	private bool isShowFlash = false;
	SchoolHandler schoolController{
		get{
			return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
		}
	}
	SailorController sailorController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
		}
	}
	public void SetItemValue(object item) 
	{
		if (item != null) 
		{
			sailorData = (SailorData)item;
			Refresh();
		} 
	}
	
	void Start()
	{
		UIEventListener.Get(gameObject).onClick = delegate { ShowDetail(); };
	}

	public object GetItemValue() {
		return sailorData;
	}
	
	public void ShowDetail ()
	{
		sailorController.currentSelectSailor = sailorData;
		SchoolPanel.GetInstance().ShowSailorDetials();
	}
	
	public void Refresh()
	{
		if (sailorData != null)
		{
			sprSailorQuality.spriteName = sailorData.sailorInfo.GetQualitySpriteName();
			// The texture is loaded from Resources by path; if nothing is found there, mainTexture
			// is set to null.
			icon.mainTexture = Resources.Load(Config.SailorsIconPath + sailorData.sailorInfo.icon) as Texture;
			spriteType.spriteName = sailorData.sailorInfo.GetTinyTypeSpriteName();
			bg.spriteName = Config.GetBorderSpriteName(sailorData.sailorInfo.quality);
		}
		// Refresh hides the flash while isShowFlash is false; ShowFlash can turn it on afterwards.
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
}
