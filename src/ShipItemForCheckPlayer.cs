/*
 * Shows one ship of a player being inspected and, on a tap, hands its captain and crew to the
 * check tip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ship of a player being checked; tapping it shows its captain and sailors in the check tip.
/// </summary>
public class ShipItemForCheckPlayer : MonoBehaviour
{
    public UITexture icon;
    public UILabel labName;
    public UILabel labFightPower;
    public GameObject shipObj;

    private AbsWarship ship;

    public void SetValue(AbsWarship ship, int index)
    {
        this.ship = ship;
        // A null ship hides the card and clears the stored ship, so a later tap does nothing.
        shipObj.SetActive(ship != null);
        if (ship == null)
        {
            return;
        }
        icon.mainTexture = Resources.Load(Config.WarShipIconPath + ship.warshipInfo.icon) as Texture;
        labName.text = Config.GetColorFormLv(ship.warshipInfo.lv) + ship.shipName;
        labFightPower.text = ship.GetFightProperty().fightPower.ToString();
    }

    public AbsWarship GetShip()
    {
        return ship;
    }

    void OnClick()
    {
        CheckPlayerTip tip = CheckPlayerTip.GetInstance();
        if (ship == null || tip == null)
        {
            return;
        }
        // The tip is told which card was tapped before it gets the crew. Gunner-cabin sailors come
        // first, then seaman-cabin ones, and a missing cabin is skipped.
        tip.curShip = this;
        List<SailorData> sailors = new List<SailorData>();
        if (ship.gunnerCabin != null)
        {
            sailors.AddRange(ship.gunnerCabin.GetSailorList());
        }
        if (ship.seamanCabin != null)
        {
            sailors.AddRange(ship.seamanCabin.GetSailorList());
        }
        tip.CheckCapAndSailor(ship.GetCaptain(), sailors);
    }
}
