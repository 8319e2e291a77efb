using System.Collections;
using UnityEngine;

/// <summary>
/// Replays a cleared level from the map.
/// </summary>
public class GuideForFightAgain4 : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.FightAgain4;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 5301)
        {
            while (PanelManager.GetInstance().GetPanel(Config.GuankaMapPanel) == null)
            {
                yield return null;
            }
        }
        else if (guideController.guidestep == 5303)
        {
            // The replay has started: the fight-again guides are done on both sides at once.
            guideController.FinishCurGuideOnServer();
        }
    }
}
