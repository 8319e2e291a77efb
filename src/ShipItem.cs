/*
 * Fills one warship card in a list from the ship it is given.
 */
using UnityEngine;

/// <summary>
/// One warship card: icon, name, level and type sprite.
/// </summary>
public class ShipItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UISprite typeSprite;
    private AbsWarship ship;

    public void SetItemValue(object item)
    {
        ship = (AbsWarship)item;
        // On a null ship or one without info, the widgets keep their previous content, but
        // GetItemValue still returns the new value.
        if (ship == null || ship.warshipInfo == null)
        {
            return;
        }
        icon.SetIcon(ship.warshipInfo);
        nameLabel.text = ship.shipName;
        levelLabel.text = "Lv." + ship.warshipInfo.lv;
        typeSprite.spriteName = ship.warshipInfo.GetShipTypeSpritename();
    }

    public object GetItemValue()
    {
        return ship;
    }
}
