/*
 * Arena guide that starts at step 3601 whatever type is passed, then lowers CanGuide. Its Judge
 * reports the guide to the server at 3601 and moves the war center panel to the arena at 3603. At
 * 3605 it leaves the temporary queue, finishes locally and raises CanGuide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideForArena : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        GameManager.GetInstance().StartCoroutine(DoStep(3601));
        guideController.CanGuide = false;
    }


    public override IEnumerator Judge(int step)
    {
        //Commit Guide finish
        if (guideController.guidestep == 3601)
        {
            guideController.FinishGuideOnServer(GuideType.Arena);
        }
        else if (guideController.guidestep == 3603)
        {
            // In a Unity coroutine, yield return null waits one frame, so this polls each frame
            // until the panel exists.
            while (WarCenterPanel.GetInstance()==null)
            {
                yield return null; 
            }
            WarCenterPanel.GetInstance().SetPosByType(WarCenterType.Arena);
        }
        else if (guideController.guidestep == 3605)
        {
            //Commit Guide finish
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Arena));
            guideController.FinishGuideOnClient(GuideType.Arena);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Arena;
    }
}
