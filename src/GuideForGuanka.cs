using System.Collections;
using UnityEngine;

/// <summary>
/// First guide of the chain: from the island to the stage map.
/// </summary>
public class GuideForGuanka : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.Guanka;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1003)
        {
            PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel);
            while (GuankaMapPanel.GetInstance() == null)
            {
                yield return null;
            }
        }
    }
}
