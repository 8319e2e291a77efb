using System.Collections;
using UnityEngine;

/// <summary>
/// First guide of the chain: leads the player into the first levels on the map.
/// </summary>
public class GuideForGuanka : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.Guanka;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1001)
        {
            while (PanelManager.GetInstance().GetPanel(Config.GuankaMapPanel) == null)
            {
                yield return null;
            }
        }
    }
}
