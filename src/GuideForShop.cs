using System.Collections;
using UnityEngine;

/// <summary>
/// Queued by an unlock check (Temp_GuideList); holds other guides back while it runs.
/// </summary>
public class GuideForShop : AbsGuide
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
        if (guideController.guidestep == 4101)
        {
            // Reported done at the first step, so leaving midway does not offer it again.
            guideController.FinishGuideOnServer(GuideType.Shop);
        }
        else if (guideController.guidestep == 4103)
        {
            // The button is highlighted only once the panel is open.
            while (PanelManager.GetInstance().GetPanel(Config.ShopPanel) == null)
            {
                yield return null;
            }
        }
        else if (guideController.guidestep == 4105)
        {
            guideController.Temp_GuideList.Remove(this);
            guideController.FinishGuideOnClient(GuideType.Shop);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Shop;
    }
}
