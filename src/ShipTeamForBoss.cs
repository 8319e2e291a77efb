/*
 * Shows the ship in a team slot as icon, name and fight power, and hides all three when the slot
 * is empty (null).
 */
using UnityEngine;


public class ShipTeamForBoss : MonoBehaviour, IItemValue
{
	public UIIcon icon;
	public UILabel label_name;
	public UILabel label_combat;
    private AbsWarship ship;
    #region IItemValue implementation
    
	public void SetItemValue(object item)
	{
        // On null, ship keeps its previous value, so GetItemValue still returns the last ship that
        // was shown.
        if (item != null)
        {
            ship = (AbsWarship)item;
            label_combat.gameObject.SetActive(true);
            label_name.gameObject.SetActive(true);
            icon.gameObject.SetActive(true);
            label_combat.text = ship.fightPower.ToString();
            label_name.text = ship.shipName;
            icon.SetIcon(ship);
        }
        else
        {
            label_combat.gameObject.SetActive(false);
            label_name.gameObject.SetActive(false);
            icon.gameObject.SetActive(false);
        }
	}

	public object GetItemValue()
	{
		return ship;
	}

    #endregion
}
