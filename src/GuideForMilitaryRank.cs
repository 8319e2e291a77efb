using System.Collections;
using UnityEngine;

/// <summary>
/// Queued by an unlock check (Temp_GuideList); holds other guides back while it runs.
/// </summary>
public class GuideForMilitaryRank : AbsGuide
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
        if (guideController.guidestep == 2401)
        {
            // Reported done at the first step, so leaving midway does not offer it again.
            guideController.FinishGuideOnServer(GuideType.MilitaryRank);
        }
        else if (guideController.guidestep == 2403)
        {
            // The button is highlighted only once the panel is open.
            while (PanelManager.GetInstance().GetPanel(Config.MilitaryRankPanel) == null)
            {
                yield return null;
            }
        }
        else if (guideController.guidestep == 2405)
        {
            guideController.Temp_GuideList.Remove(this);
            guideController.FinishGuideOnClient(GuideType.MilitaryRank);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.MilitaryRank;
    }
}
