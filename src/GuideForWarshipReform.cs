using System.Collections;
using UnityEngine;

/// <summary>
/// Queued by an unlock check (Temp_GuideList); holds other guides back while it runs.
/// </summary>
public class GuideForWarshipReform : AbsGuide
{
    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    private WarshipController warship
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    public override void DoGuide(GuideType type)
    {
        if (type == GetGuideType())
        {
            guideController.CanGuide = false;
            base.DoGuide(type);
        }
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2901)
        {
            // Reported done at the first step, so leaving midway does not offer it again.
            guideController.FinishGuideOnServer(GuideType.WarshipReform);
        }
        else if (guideController.guidestep == 2903)
        {
            // Reform works on the selected ship, so the first one is selected before the ship
            // house opens.
            shipHouseController.curSelectShip = warship.GetWarshipList(true)[0];
            while (PanelManager.GetInstance().GetPanel(Config.ShipHouse) == null)
            {
                yield return null;
            }
        }
        else if (guideController.guidestep == 2905)
        {
            guideController.Temp_GuideList.Remove(this);
            guideController.FinishGuideOnClient(GuideType.WarshipReform);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.WarshipReform;
    }
}
