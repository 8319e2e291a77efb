using System.Collections;
using UnityEngine;

/// <summary>
/// Opens the ship house on the first warship.
/// </summary>
public class GuideForShipHouse : AbsGuide
{
    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    private WarshipController warship
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.ShipHouse;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1901)
        {
            // Assumes at least one warship; the screens of this guide work on the selected one.
            shipHouseController.curSelectShip = warship.GetWarshipList(true)[0];
            while (PanelManager.GetInstance().GetPanel(Config.ShipHouse) == null)
            {
                yield return null;
            }
        }
    }
}
