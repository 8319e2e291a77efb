using System.Collections;
using UnityEngine;

/// <summary>
/// Points at a skill button during a battle (the only guide in demo mode).
/// </summary>
public class GuideForUseSkill : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.UseSkill;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 3001)
        {
            while (PanelManager.GetInstance().GetPanel(Config.FightPanel) == null)
            {
                yield return null;
            }
        }
    }
}
