using System.Collections;
using UnityEngine;

/// <summary>
/// Sends the new commander into the first stage from the stage map.
/// </summary>
public class GuideForMission : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.Mission;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1301 && GuankaMapPanel.GetInstance() == null)
        {
            PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel);
            while (GuankaMapPanel.GetInstance() == null)
            {
                yield return null;
            }
        }
    }
}
