/*
 * A list cell that shows one officer in the ship house: name, a background tinted by quality, star
 * rating and portrait, plus markers for whether the officer is on a ship and whether it is the
 * current captain. The list fills the cell through SetItemValue. The owning panel must be given
 * through SetShipHousePanel before any click, because OnClick writes the officer into the shared
 * ShipHouseController as curCaptain and then asks that panel to show the details.
 */
using UnityEngine;

public class CaptainItemByShipHouse : MonoBehaviour, IItemValue
{

    public UILabel nameLabel;
    public UIIcon icon;
    public GameObject Select;
    public UISprite Bg;
    public GameObject State;
    public UIStar captainStar;
   public CaptainIcon Icon_captain;
    private Officer captain;
    private ShipHousePanel shipHousePanel;
    
    public bool IsNeedFire;

    ShipHouseController shiphouseController
    {
        get { return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse); }
    }

    public void SetItemValue(object item)
    {
        if (item != null)
        {
            captain = (Officer)item;
            nameLabel.text = captain.officerInfo.name;

            NGUITools.SetActive(icon.gameObject, true);
            Bg.color = Config.GetColor(captain.officerInfo.quality);
            if (captain.ship != null)
            {
                State.SetActive(true);
            }
            else
            {
                State.SetActive(false);
            }
            // The highlight is worked out again on every fill by comparing references with
            // curCaptain, so a reused cell does not keep an old highlight.
            if (captain == shiphouseController.curCaptain)
            {
                Select.SetActive(true);
            }
            else
            {
                Select.SetActive(false);
            }
            

            captainStar.SetStar(captain.star, captain.maxStar);
            Icon_captain.SetValue(captain.officerInfo, captain.promotionStarlv, captain.rankLv, 0, 0);
        }
        else
        {
            // A null item clears the stored officer, hides the icon, empties the name and zeroes
            // the stars; State, Select, Bg and the portrait keep whatever they showed before.
            captain = null;
            NGUITools.SetActive(icon.gameObject, false);
            nameLabel.text = string.Empty;
            captainStar.SetStar(0 , 0);
        }
    }



    public object GetItemValue()
    {
        return captain;
    }

    public void SetShipHousePanel(ShipHousePanel panel)
    {
        shipHousePanel = panel;
    }

    void OnClick()
    {
        // Clicking an empty cell stores null as the current captain before the detail view opens.
        shiphouseController.curCaptain = captain;
        shipHousePanel.ShowCaptainDetailed();
    }
}
