/*
 * Shows one fleet slot as a ship icon and name, or as an empty marker, and keeps the slot's
 * position and ship id for other code to read.
 */
using UnityEngine;

/// <summary>
/// One formation slot: the ship placed on position `pos`, or empty.
/// </summary>
public class ShipTeamPosItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel labName;
    public GameObject emptyObj;
    public GameObject flagObj;

    public ShipTeamPos shipTeamPos;
    public int pos;
    public int shipID;

    public void SetItemValue(object item)
    {
        shipTeamPos = item as ShipTeamPos;
        // A null or wrongly typed item leaves the widgets and pos unchanged.
        if (shipTeamPos == null)
        {
            return;
        }
        pos = shipTeamPos.pos;
        AbsWarship ship = shipTeamPos.ship;
        // An empty slot records ship id 0.
        shipID = ship != null ? ship.id : 0;
        emptyObj.SetActive(ship == null);
        icon.gameObject.SetActive(ship != null);
        // The flag shows only when the main slot actually holds a ship.
        flagObj.SetActive(ship != null && shipTeamPos.isMainShip);
        if (ship != null)
        {
            icon.SetIcon(ship.warshipInfo);
            labName.text = ship.shipName;
        }
        else
        {
            labName.text = string.Empty;
        }
    }

    public object GetItemValue()
    {
        return shipTeamPos;
    }
}
