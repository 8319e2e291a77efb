/*
 * Shows one of the player's warships that can be placed into the arena fleet. Clicking it asks the
 * arena controller to change the fleet to that ship's id and then returns to the previous window.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaShipItem : MonoBehaviour, IItemValue {
	public UITexture icon;
	public UILabel labName;
	public List<GameObject> stars;
	public UISprite sprCountry;

	AbsWarship warship;
	WarshipInfo shipInfo;

	public void SetItemValue(object item)
	{
		warship = (AbsWarship)item;
		shipInfo = warship.warshipInfo;
		Refresh();
	}
	/// <summary>
	/// Returns the WarshipInfo, not the AbsWarship that was passed to SetItemValue.
	/// </summary>
	public object GetItemValue()
	{
		return shipInfo;
	}

	void Refresh()
	{
		if (null != warship && null != shipInfo) 
		{
			icon.mainTexture = Resources.Load(Config.WarShipIconPath + shipInfo.icon) as Texture;
			labName.text = Config.GetColorFormLv(shipInfo.lv) + warship.shipName;
			if (sprCountry != null)
			{
				sprCountry.spriteName = shipInfo.GetCountrySpriteName();
			}
			// The first lv stars are shown, so level 3 with five star objects turns on stars 0 to
			// 2 and hides the rest.
			for(int i=0;i<stars.Count;i++)
			{
				if(i < shipInfo.lv)
				{
					stars[i].SetActive(true);
				}
				else
				{
					stars[i].SetActive(false);
				}
			}
		}
	}

	void OnClick()
	{
		arenaController.ApplyChangeSelfFleet(shipInfo.id);
		PanelManager.GetInstance().ShowPreviousWindow();
	}

	ArenaController arenaController
	{
		get {
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
		}
	}
}
