using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the mission list on the player panel and claims the first reward.
/// </summary>
public class GuideForMission : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.Mission;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1301)
        {
            while (PanelManager.GetInstance().GetPanel(Config.PlayerPanel) == null)
            {
                yield return null;
            }
        }
    }
}
