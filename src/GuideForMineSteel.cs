using System.Collections;
using UnityEngine;

/// <summary>
/// Queued by an unlock check (Temp_GuideList); holds other guides back while it runs.
/// </summary>
public class GuideForMineSteel : AbsGuide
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
        if (guideController.guidestep == 3201)
        {
            // Reported done at the first step, so leaving midway does not offer it again.
            guideController.FinishGuideOnServer(GuideType.Mine_Steel);
        }
        else if (guideController.guidestep == 3205)
        {
            guideController.Temp_GuideList.Remove(this);
            guideController.FinishGuideOnClient(GuideType.Mine_Steel);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Mine_Steel;
    }
}
