/*
 * Sits at the innermost end of a buff decorator chain, holding the sprite the chain is attached
 * to. The decorators that wrap it forward target lookups and time queries down to it. Its counts,
 * damage modifiers, survival chance and state checks return 0, false or null, so a decorator that
 * adds its own value to the inner result ends the sum at zero.
 */
using UnityEngine;

public class BuffComponent : AbsFightBuff
{
    private MySprite targetSprite;//绑到舰队或船长身上的buff
    private int damageValue;
    private int currentTime;

    public BuffComponent() { }

    public override void SetTargetSprite(MySprite targetSprite)
    {
        this.targetSprite = targetSprite;
    }

    public override MySprite GetTargetSprite()
    {
        return targetSprite;
    }

    public override MySprite GetSourceSprite()
    {
        return null;
    }

    public override void SetSourceSprite(MySprite sourceSprite)
    {
        
    }

    public override void Balance(int launchingStage)
    {
    }
   


    #region 如果以后重做每个buff要实现的方法

    public override void SetComponent(AbsFightBuff component)
    {
    }

    public override bool CheckBuffKind(int buffKindId)
    {
        return false;
    }

    public override void RemoveFightBuff(MySprite fromSprite)
    {
    }

    /// <summary>
    /// Elapsed battle seconds, found as 90 minus the battle countdown's current value and truncated
    /// to int; with 62.7 left it returns 27. Returns 0 when no battle handler is found.
    /// </summary>
    public override int GetCurrentTime()
    {
        BattleController battleController = (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
        if (battleController != null)
        {
            return (int)(90f - battleController.remainingTime.currentTime);
        }
        return 0;
    }

    public override void SetCurrentTime(int currentTime)
    {
        this.currentTime = currentTime;
    }

    public override int GetSameBuffCount(int id)
    {
        return 0;
    }

    public override AbsFightBuff GetSameBuff(int id)
    {
        return null;
    }

    public override bool CheckFightEffectState(FightEffectState fightEffectStateId)
    {
        return false;
    }

    public override void RemoveFightBuff()
    {
    }

    public override int GetUnitAmplifyDamage(UnitType unitType)
    {
        return 0;
    }

    public override int GetUnitResistDamage(UnitType unitType)
    {
        return 0;
    }

    public override int GetCanSurvivePro()
    {
        return 0;
    }

    public override int GetIsLandAmplifyDamage(UnitType unitType)
    {
        return 0;
    }

    public override bool IsBigBullet()
    {
        return false;
    }

    public override void RemoveAllEffect()
    {
    }
    #endregion
}
