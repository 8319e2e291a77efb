/*
 * Guide that reports the CaptainRank type. When asked for CaptainPromotion while the CaptainRank
 * function is open, it starts directly at step 3101 and lowers CanGuide. Its Judge does nothing.
 */
using System.Collections;
using UnityEngine;

public class GuideForAdvanced : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.CaptainRank);
        if (type == GuideType.CaptainPromotion && state == FunctionShieldState.Open)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(3101));    //执行功能开启引导
            guideController.CanGuide = false;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.CaptainRank;
    }

    public override IEnumerator Judge(int step)
    {
        yield break;
    }
}
