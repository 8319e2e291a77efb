/*
 * Draws a warship entry for boss team setup: a level-coloured name, fight power, icon, an optional
 * country flag and up to five stars. It keeps the ship id so drag handling can find the ship
 * again.
 */
using UnityEngine;
using System.Collections.Generic;



public class ShipIconForBoss : MonoBehaviour,IItemValue
{
    public UILabel label_name;
    public UILabel label_combat;
	public UIIcon icon;
	public UISprite country;
	public List<GameObject> Stars;
	private AbsWarship ship;
	public int shipId;

	#region IItemValue implementation
    
    public void SetItemValue(object item)
    {
        ship = (AbsWarship)item;
		shipId = ship.id;
		label_name.text = Config.GetColorFormLv(ship.GetWarshipInfo().lv) + ship.shipName;
        label_combat.text = ship.GetFightProperty().fightPower.ToString();
		icon.SetIcon (ship.GetWarshipInfo ());
		if (country != null) {
						country.spriteName = ship.warshipInfo.GetCountrySpriteName ();
				}
		
		// Star i is lit when i is below the ship level, so level 3 lights the first three stars.
		// Stars must hold at least five entries.
		for (int i = 0; i < 5; i++) {
			if(i<ship.warshipInfo.lv)
			{
				Stars[i].SetActive(true);
			}else{
				Stars[i].SetActive(false);
			}
		}
    }

    public object GetItemValue()
    {
        return ship;
    }
    
    #endregion
}
