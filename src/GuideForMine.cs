using System.Collections;
using UnityEngine;

/// <summary>
/// Queued by an unlock check (Temp_GuideList); holds other guides back while it runs.
/// </summary>
public class GuideForMine : AbsGuide
{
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
        if (guideController.guidestep == 1201)
        {
            // Reported done at the first step, so leaving midway does not offer it again.
            guideController.FinishGuideOnServer(GuideType.Mine);
        }
        else if (guideController.guidestep == 1205)
        {
            guideController.Temp_GuideList.Remove(this);
            guideController.FinishGuideOnClient(GuideType.Mine);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Mine;
    }
}
