using System.Collections;
using UnityEngine;

/// <summary>
/// Queued by an unlock check (Temp_GuideList); holds other guides back while it runs.
/// </summary>
public class GuideForResourceBuilding : AbsGuide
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
        if (guideController.guidestep == 2601)
        {
            // Reported done at the first step, so leaving midway does not offer it again.
            guideController.FinishGuideOnServer(GuideType.ResourceBuilding);
        }
        else if (guideController.guidestep == 2603)
        {
            // Waits a frame at a time for the war center, then scrolls it to the entry.
            while (WarCenterPanel.GetInstance() == null)
            {
                yield return null;
            }
            WarCenterPanel.GetInstance().SetPosByType(WarCenterType.ResourceGuanka);
        }
        else if (guideController.guidestep == 2605)
        {
            guideController.Temp_GuideList.Remove(this);
            guideController.FinishGuideOnClient(GuideType.ResourceBuilding);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.ResourceBuilding;
    }
}
