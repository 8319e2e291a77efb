using System.Collections;
using UnityEngine;

/// <summary>
/// Points at a second skill button during a battle.
/// </summary>
public class GuideForUseSkill2 : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.UseSkill2;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2301)
        {
            while (PanelManager.GetInstance().GetPanel(Config.FightPanel) == null)
            {
                yield return null;
            }
        }
    }
}
