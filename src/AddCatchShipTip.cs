/*
 * Shows a newly caught ship with an optional art-book message and a share button, and lets the
 * player jump to the ship house. SetShip must run first because it stores the ship that
 * GoShipHouse and Share later read. The art-book message appears only while the
 * ArtBookController's IsLightShipBook flag is set, and showing it clears the flag, so the message
 * shows once for each time the flag is set.
 */
using UnityEngine;
using System;

/// <summary>
/// 抓到船
/// </summary>
public class AddCatchShipTip : MonoBehaviour
{

    public ShipItem shipItem;
    public UILabel labTip;
    private AbsWarship Tship;
    public GameObject btn_share;

    void Awake()
    {
        ArenaPanel.Button(gameObject, "BtnShipHouse").onClick = go => GoShipHouse();
        UIEventListener.Get(btn_share).onClick = go => Share();
    }

    /// <summary>
    /// 抓到的船
    /// </summary>
    /// <param name="ship"></param>
    public void SetShip(AbsWarship ship)
    {
        this.Tship = ship;
        shipItem.SetItemValue(ship);
        ShipBookData shipBookData = artBookController.GetShipBookDataByShipId((ushort)ship.id);
        // Both conditions are needed: the ship must have a book entry and the flag must be on;
        // otherwise the label is cleared.
        if (shipBookData != null && artBookController.IsLightShipBook)
        {
            artBookController.IsLightShipBook = false;
            string str = Config.ConfigString[964];
            // The name is wrapped in the level colour code and closed with "[-]", so only the name
            // is coloured.
            str = str.Replace("{ShipName}", Config.GetColorFormLv(ship.warshipInfo.lv) + ship.shipName + "[-]");
            labTip.text = str.Replace("{Property}", shipBookData.shipBookInfo.explain);
        }
        else
        {
            labTip.text = string.Empty;
        }
        if (ShareManager.GetInstance().CanShare())
        {
            btn_share.SetActive(true);
        }
        else
        {
            btn_share.SetActive(false);
        }
    }

    public void Close()
    {
        NGUITools.Destroy(this.gameObject);
    }
    public void GoShipHouse()
    {
        ShipHouseController shipHouseController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        shipHouseController.curSelectShip = this.Tship;
        // The scene change runs as a coroutine on GameManager rather than on this tip, so
        // destroying the tip in Close right afterwards does not stop it.
        GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.ShipHouse));
        Close();
    }
    public void Share()
    {
        ShareManager.GetInstance().Share_CatchShip(AccountControl.Channel, this.Tship.warshipInfo.chineseName);

    }
    private ArtBookController artBookController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ArtBook) as ArtBookController;
        }
    }
}
