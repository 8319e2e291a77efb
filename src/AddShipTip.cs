/*
 * Displays a caught ship and, once for each time the art-book flag is set, a message built from a
 * config template; it has no navigation or sharing.
 */
using UnityEngine;

/// <summary>
/// 抓到船
/// </summary>
public class AddShipTip : MonoBehaviour
{

    public ShipItem shipItem;
    public UILabel labTip;
    private AbsWarship Tship;
    /// <summary>
    /// Set only in SetShip, so GetInstance returns null until a tip has been given a ship, and
    /// afterwards returns the last tip that was.
    /// </summary>
    private static AddShipTip instance;
    public GameObject guidebutton;
    public static AddShipTip GetInstance()
    {
        return instance;
    }
    /// <summary>
    /// 抓到的船
    /// </summary>
    /// <param name="ship"></param>
    public void SetShip(AbsWarship ship)
    {
        instance = this;
        this.Tship = ship;
        shipItem.SetItemValue(ship);
        ShipBookData shipBookData = artBookController.GetShipBookDataByShipId((ushort)ship.id);
        if (shipBookData != null && artBookController.IsLightShipBook)
        {
            // Clearing the flag here means a later tip for the same or another ship shows an empty
            // label until the flag is set again.
            artBookController.IsLightShipBook = false;
            string str = Config.ConfigString[964];
            str = str.Replace("{ShipName}", Config.GetColorFormLv(ship.warshipInfo.lv) + ship.shipName + "[-]");
            labTip.text = str.Replace("{Property}", shipBookData.shipBookInfo.explain);

        }
        else
        {
            labTip.text = string.Empty;
        }
    }

    public void OnClick()
    {
        NGUITools.Destroy(this.gameObject);
    }

    public void Close()
    {
        NGUITools.Destroy(this.gameObject);
    }
    private ArtBookController artBookController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ArtBook) as ArtBookController;
        }
    }
}
