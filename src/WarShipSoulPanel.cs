/*
 * Lists the souls of the ship selected in the ship house controller. Show looks up the soul level
 * cap for the ship info's lv, then calls Refresh, which fills one label per soul id. Refresh on
 * its own reuses the cap from the last Show, so until Show has run the cap reads 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soul tab of WarshipReformPanel: each soul of the selected warship with its level, the
/// property it adds, and the star's level cap.
/// </summary>
public class WarShipSoulPanel : MonoBehaviour
{
    public UILabel labTitle;
    public UILabel labMaxLevel;
    public UILabel[] soulLabels;

    private int maxLevel;

    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    public void Init()
    {
        for (int i = 0; i < soulLabels.Length; i++)
        {
            soulLabels[i].gameObject.SetActive(false);
        }
    }

    public void Show()
    {
        AbsWarship ship = shipHouseController.curSelectShip;
        if (ship == null)
        {
            return;
        }
        WarshipGhostLimitInfo limit = WarshipReformPool.GetWarShipSoulLimitInfo(ship.warshipInfo.lv);
        maxLevel = limit != null ? limit.maxLevel : 0;
        Refresh();
    }

    public void Refresh()
    {
        AbsWarship ship = shipHouseController.curSelectShip;
        if (ship == null)
        {
            return;
        }
        labTitle.text = ship.warshipInfo.chineseName;
        labMaxLevel.text = "Lv" + maxLevel;
        List<int> soulIds = ship.warshipInfo.warshipGhostIdLists;
        for (int i = 0; i < soulLabels.Length; i++)
        {
            // Labels beyond the soul id list, or for a soul the ship lacks, are hidden. Soul ids
            // beyond the number of labels are not shown.
            WarShipSoulData soul = i < soulIds.Count ? ship.GetSoul(soulIds[i]) : null;
            soulLabels[i].gameObject.SetActive(soul != null);
            if (soul == null)
            {
                continue;
            }
            // The info row is keyed by soul id and current level together. Without that row the
            // label shows only the level and the cap, for example Lv3/10.
            WarShipSoulInfo info = WarshipReformPool.GetWarShipSoulInfo(WarShipSoulInfo.GetId(soulIds[i], soul.level));
            string text = "Lv" + soul.level + "/" + maxLevel;
            if (info != null)
            {
                text = info.name + " " + text + " " + Config.GetPropertyNameById(info.propertyId) + "+" + info.propertyValue;
            }
            soulLabels[i].text = text;
        }
    }
}
