using System.Collections;
using UnityEngine;

/// <summary>
/// Replays a cleared level from the map.
/// </summary>
public class GuideForFightAgain5 : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.FightAgain5;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 5401)
        {
            while (PanelManager.GetInstance().GetPanel(Config.GuankaMapPanel) == null)
            {
                yield return null;
            }
        }
        else if (guideController.guidestep == 5403)
        {
            // The replay has started: the fight-again guides are done on both sides at once.
            guideController.FinishCurGuideOnServer();
        }
    }
}
