using UnityEngine;

/// <summary>
/// One ship in the ship house list; a tap makes it the selected ship (reform, soul, captain and
/// sailors then apply to it).
/// </summary>
public class ShipHouseShipItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel labName;
    public GameObject selectObj;

    private AbsWarship warship;

    public void SetItemValue(object item)
    {
        warship = (AbsWarship)item;
        icon.SetIcon(warship.warshipInfo);
        labName.text = Config.GetColorFormLv(warship.warshipInfo.lv) + warship.shipName;
        selectObj.SetActive(shipHouseController.curSelectShip == warship);
    }

    public object GetItemValue()
    {
        return warship;
    }

    void OnClick()
    {
        shipHouseController.curSelectShip = warship;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }
}
