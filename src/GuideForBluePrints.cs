/*
 * Blueprint guide whose Judge prepares state for each step. Step 1701 calls GetFriendShip on the
 * plot controller and selects the first warship in the ship house. Steps 1702 and 1706 switch the
 * ship camera's guide mode on and off. Step 1706 also branches on the first blueprint's state.
 * Step 1713 moves the first guide button back under the ship grid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideForBluePrints : AbsGuide
{   
    private Player player
    {
        get { return GameManager.GetInstance().GetPlayer(); }
    }

    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    private WarshipController warship
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    private PlotController plot
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT) as PlotController; }
    }

    private ConstructionController builController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController; }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.BluePrints;
    }

    public override IEnumerator Judge(int step)
    {
        ShipBluePrintsController bluePrintsController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;
        if (guideController.guidestep == 1701)
        {
            plot.GetFriendShip();
            // Requires the warship list to hold at least one ship.
            shipHouseController.curSelectShip = warship.GetWarshipList(true)[0];
        }
        else if (guideController.guidestep == 1702)
        {
            ShipCamera.instance.IsGuide = true;
        }
        else if (guideController.guidestep == 1706)
        {
            ShipCamera.instance.IsGuide = false;
            // Waits one frame, then advances. DEVELOPING goes to the next step. DEVELOPED bumps
            // CurIndex first to skip one. With steps 1706, 1707, 1708, that lands on 1707 or 1708.
            // Any other state stays at 1706. DoNextStep starts a new DoStep while the outer one
            // still waits on this Judge.
            if (bluePrintsController.ship_list[0].state == BluePrintState.DEVELOPING)
            {
                yield return 1;
                DoNextStep();
            }
            else if (bluePrintsController.ship_list[0].state == BluePrintState.DEVELOPED)
            {
                yield return 1;
                CurIndex++;
                DoNextStep();
            }          
        }
        else if (guideController.guidestep == 1710)
        {
        }
        else if (guideController.guidestep == 1713)
        {
            ShipHousePanel.instance.GuideBtn_list[0].transform.parent = ShipHousePanel.instance.shipGrid.transform;
        }
        else if (guideController.guidestep == 1714)
        {
        }
    }
}
