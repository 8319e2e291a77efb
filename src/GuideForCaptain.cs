/*
 * Captain school guide. If started while the loaded scene is "IsLand", it skips ahead to step 1802
 * and selects the first warship in the ship house. Elsewhere it uses the base start at steps[0].
 * Its Judge has only an empty branch for 1809.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideForCaptain : AbsGuide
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
        // CurGuide is set even when the type does not match and nothing starts.
        guideController.CurGuide = this;
        if (type == GuideType.CaptainSchool)
        {
            if (Application.loadedLevelName == "IsLand")
            {
                int step = QueueInfo.steps[CurIndex];
                // Scans forward from the current CurIndex so that DoNextStep later continues after
                // 1802. Example: with steps 1801, 1802 and CurIndex 0, CurIndex ends at 1. Step
                // 1802 must appear at or after CurIndex in the list.
                while (step != 1802)
                {
                    CurIndex++;
                    step = QueueInfo.steps[CurIndex];
                }
                GameManager.GetInstance().StartCoroutine(DoStep(1802));
                shipHouseController.curSelectShip = warship.GetWarshipList(true)[0];
            }
            else
            {
                base.DoGuide(type);
            }
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.CaptainSchool;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1809)
        {
        }
        yield break;
    }
}
