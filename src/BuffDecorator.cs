/*
 * Implements buffs as decorators stacked into a chain: each BuffDecorator holds the next inner
 * buff in component and sets that buff's parentComponent back to itself, and a BuffComponent at
 * the innermost end holds the target sprite. Each battle stage, Balance recurses inward first;
 * then each layer applies its effect once through DoItAtOnce while IsActive holds, clears it
 * through RemoveEffect otherwise, and removes itself when the stage equals its removeStage.
 * Same-buff counts and effect-state queries walk the whole chain, while subclasses that override a
 * damage or survival query add their own value to the inner buff's. Subclasses read their numbers
 * from the spell's effect entries in the constructor, and timed ones run coroutines on GameManager
 * that tick on GetCurrentTime seconds.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Buff装饰类
/// </summary>
public class BuffDecorator : AbsFightBuff
{
    /// <summary>
    /// 实例
    /// </summary>
    protected AbsFightBuff component;
    /// <summary>
    /// buff 信息
    /// </summary>
    protected BuffInfo myBuffInfo;
    /// <summary>
    /// buff 首次是否生效
    /// </summary>
    public bool isEffective = false;
    /// <summary>
    /// 来源于哪个精灵（buff的来源）
    /// </summary>
    private MySprite sourceSprite;
    protected SpellForPlayer sourceSpell;

    /// <summary>
    /// The wrapped buff may be null; then no back link is set, and target and time lookups through
    /// this layer return null and 0.
    /// </summary>
    public BuffDecorator(AbsFightBuff component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite)
    {
        this.component = component;
        this.myBuffInfo = buffInfo;
        if (this.component != null)
        {
            this.component.parentComponent = this;
        }
        this.id = buffInfo.id;
        this.buffKind = buffInfo.buffKind;
        this.sourceSprite = sourceSprite;
        this.sourceSpell = spell;
    }

    /// <summary>
    /// Replaces the inner buff and points its back link here; an inner layer leaving the chain
    /// calls this on its parent to close the gap.
    /// </summary>
    public override void SetComponent(AbsFightBuff component)
    {
        this.component = component;
        this.component.parentComponent = this;
    }

    /// <summary>
    /// Inner layers are balanced before this one, so a chain is processed from the innermost buff
    /// outward. DoItAtOnce runs only on an active stage while isEffective is false, and an inactive
    /// stage calls RemoveEffect instead. Example: with removeStage 3, a call with launchingStage 3
    /// first applies or clears the effect and then takes this layer out of the chain.
    /// </summary>
    public override void Balance(int launchingStage)
    {
        if (this.component != null)
            this.component.Balance(launchingStage);
        if (this.IsExpire())
        {            
            this.RemoveEffect();
        }
        else if (this.IsActive())
        {
            if (!this.isEffective)
            {
                this.DoItAtOnce();
            }
        }
        else
        {                        
            this.RemoveEffect();
        }
        if (launchingStage == this.myBuffInfo.removeStage)
        {
            this.CheckExpire(true);
        }
    }

    public override MySprite GetTargetSprite()
    {
        if (this.component != null)
            return this.component.GetTargetSprite();
        else
            return null;
    }
    public override void SetTargetSprite(MySprite targetCaptain)
    {
        if (this.component != null)
            this.component.SetTargetSprite(targetCaptain);
    }

    /// <summary>
    /// Clears this layer's effect and then the inner ones; the layers stay in the chain. A layer
    /// with no inner buff clears nothing, its own effect included.
    /// </summary>
    public override void RemoveAllEffect()
    {
        if (component != null)
        {
            RemoveEffect();
            component.RemoveAllEffect();
        }
    }

    public override MySprite GetSourceSprite()
    {     
        return this.sourceSprite;
    }

    public override void SetSourceSprite(MySprite sourceSprite)
    {
        this.sourceSprite = sourceSprite;
    }

    /// <summary>
    /// Takes this layer out of the chain. With an outer layer, that layer now wraps this one's
    /// inner buff. As the outermost layer, the inner buff becomes the head held by the target's
    /// fightBuffController, with its back link cleared.
    /// </summary>
    public virtual void RemoveFromChainList()
    {
        this.RemoveEffect();
        if (this.parentComponent != null)
        {
            this.parentComponent.SetComponent(this.component);            
        }
        else
        {
            // Read before component is cleared below, since the target is only reachable through
            // the inner buff.
            var targetSprite = this.GetTargetSprite();
            if (targetSprite != null)
            {
                if (this.component != null)
                {                    
                    var component = this.component;
                    component.parentComponent = null;
                    targetSprite.fightBuffController.SetFightBuff(component);
                }
                else
                {
                    targetSprite.fightBuffController.Reset();
                }
            }
        }
        // Cleared so the detached layer no longer reaches the rest of the chain; its target and
        // time lookups now give null and 0.
        this.component = null;
        this.parentComponent = null;
        
    }
    
    /// <summary>
    /// Returns false for every buff, so Balance never takes its expiry branch; removal comes
    /// through removeStage, CheckExpire or a subclass's own timer.
    /// </summary>
    protected bool IsExpire()
    {
        return false;
    }

    /// <summary>
    /// Only a forced check removes the layer; with false it does nothing and reports false.
    /// </summary>
    protected bool CheckExpire(bool isCompulsory)
    {
        if (isCompulsory)
        {
            this.RemoveFromChainList();
            return true;
        }
        return false;      
    }
    
    public override bool CheckBuffKind(int buffKindId)
    {
        if (this.buffKind == buffKindId)
            return true;
        return false;
    }

    /// <summary>
    /// Whether BuffInfo's trigger rule holds for the target warship and this buff; Balance uses it
    /// to choose between applying and clearing the effect.
    /// </summary>
    protected virtual bool IsActive()
    {
        return this.myBuffInfo.IsTrigger((AbsWarship)this.GetTargetSprite(), this);
    }

    /// <summary>
    /// Removes only this layer, and only when the given sprite is its source; inner layers are left
    /// as they are.
    /// </summary>
    public override void RemoveFightBuff(MySprite fromSprite)
    {
        if (this.sourceSprite == fromSprite)
        {
            this.RemoveFromChainList();
        }
    }

    /// <summary>
    /// Base step of applying an effect: marks it applied so Balance does not call this again until
    /// isEffective is cleared, as VertigoBuff.RemoveEffect does. Overrides call it after their own
    /// work.
    /// </summary>
    public virtual void DoItAtOnce()
    {
        this.isEffective = true;
    }

    /// <summary>
    /// Forwarded to the innermost BuffComponent, which derives elapsed battle seconds; a detached
    /// layer gets 0.
    /// </summary>
    public override int GetCurrentTime()
    {
        if (this.component != null)
            return this.component.GetCurrentTime();
        else return 0;
    }

    /// <summary>
    /// Counts layers from here inward whose BuffInfo id matches, with the innermost BuffComponent
    /// adding 0. Example: ids 5, 7, 5 from the outside give 2 for id 5.
    /// </summary>
    public override int GetSameBuffCount(int id)
    {
        if (this.myBuffInfo.id == id)
        {
            return this.component.GetSameBuffCount(id) + 1;
        }    
        else
        {
            return this.component.GetSameBuffCount(id);
        }
    }

    /// <summary>
    /// Returns the outermost matching layer from here inward, or null from the innermost
    /// BuffComponent.
    /// </summary>
    public override AbsFightBuff GetSameBuff(int id)
    {
        if (this.myBuffInfo.id == id)
            return this;
        else
        {
            return this.component.GetSameBuff(id);
        }
    }

    public override void SetCurrentTime(int currentTime)
    {
        if (this.component != null)
            this.component.SetCurrentTime(currentTime);
    }

    /// <summary>
    /// True when this layer or any inner one carries the state, as VertigoBuff does with Vertigo.
    /// </summary>
    public override bool CheckFightEffectState(FightEffectState fightEffectStateId)
    {
        if (this.fightEffectStateId == fightEffectStateId)
            return true;
        if (this.component != null)
            return this.component.CheckFightEffectState(fightEffectStateId);
        else
            return false;
    }

    /// <summary>
    /// Removes every layer from here inward. The inner buff is saved first because
    /// CheckExpire(true) clears component while unlinking this layer.
    /// </summary>
    public override void RemoveFightBuff()
    {
        var component = this.component;
        this.CheckExpire(true);
        if (component != null)
            component.RemoveFightBuff();
    }

    /// <summary>
    /// Unlike the state and count queries, these modifier defaults return 0 without consulting
    /// inner layers; subclasses such as UnitAmplifyDamageBuff add the inner value themselves.
    /// </summary>
    public override int GetUnitAmplifyDamage(UnitType unitType)
    {
        return 0;
    }

    //这个方法填相对值，不要填绝对值
    public override int GetUnitResistDamage(UnitType unitType)
    {
        return 0;
    }

    /// <summary>
    /// 生存的抗绝对死亡的概率（具备了大炮满血便不死，帆满血，舰岛不死，不具备为0%）。
    /// </summary>
    /// <returns></returns>
    public override int GetCanSurvivePro()
    {
        return 0;
    }

    /// <summary>
    /// Hook for undoing an effect, empty here. Called by Balance on inactive stages, on removal and
    /// by RemoveAllEffect.
    /// </summary>
    public virtual void RemoveEffect() { }

    public override int GetIsLandAmplifyDamage(UnitType unitType)
    {
        return 0;
    }

    /// <summary>
    /// A buff marked big that is active answers true; otherwise the answer comes from the inner
    /// layers, ending at false in BuffComponent. A missing inner buff is logged before the lookup.
    /// </summary>
    public override bool IsBigBullet()
    {
        if (myBuffInfo.IsBig)
        {
            if (this.IsActive())
            {
                return true;
            }
            else
            {
                return component.IsBigBullet();
            }
        }
        else
        {
            if (component == null)
            {
                UnityEngine.Debug.Log(this);
                UnityEngine.Debug.Log(myBuffInfo.name);
                UnityEngine.Debug.Log(component);
            }
            return component.IsBigBullet();
        }
    }

    public AbsWarship GetTargetWarShip()
    {
        return (AbsWarship)this.GetTargetSprite();
    }

    public BuffInfo GetBuffInfo()
    {
        return this.myBuffInfo;
    }
}

/// <summary>
/// 船长存活概率buff
/// </summary>
public class CaptainSurviveRateBuff : BuffDecorator
{
    /// <summary>
    /// 存活概率比例
    /// </summary>
    private int surviveRate = 0;

    /// <summary>
    /// Reads the value of effect type 24 from the spell; if the entry is missing or reading fails,
    /// surviveRate stays 0.
    /// </summary>
    public CaptainSurviveRateBuff(AbsFightBuff component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite)
        : base(component, spell, buffInfo, sourceSprite)
    {
        try
        {
            BuffEffectInfo captainSurvivePropertyInfo = spell.GetBuffEffectInfoByType(24);
            if (captainSurvivePropertyInfo != null)
            {
                this.surviveRate = captainSurvivePropertyInfo.effectPropertyValue;
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Adds this layer's rate to the inner layers' total only on active stages; e.g. an inner 20
    /// plus an active 30 gives 50.
    /// </summary>
    public override int GetCanSurvivePro()
    {
        int value = 0;
        if (this.component != null)
        {
            value += this.component.GetCanSurvivePro();            
        }
        if (this.IsActive())
        {
            value += this.surviveRate;
        }
        return value;
    }
}
/// <summary>
/// 在一段时间对单个目标单次伤害
/// </summary>
public class DamageDurationBuff : BuffDecorator
{
    /// <summary>
    /// Set by RemoveFromChainList; the damage coroutine checks it each frame to stop early.
    /// </summary>
    bool isRemove = false;
    private FightProperty damageFightProperty = new FightProperty();

    /// <summary>
    /// Fixes the damage at creation from effect type 2's flat and percent parts, applied to the
    /// source's base info properties when IsBase is set and to its current fight properties
    /// otherwise. Failures are logged and leave the default FightProperty.
    /// </summary>
    public DamageDurationBuff(AbsFightBuff component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite)
        : base(component, spell, buffInfo, sourceSprite)
    {        
        //更改成按次伤害，不存储具体的百分比，而是存储固定的伤害值
        FightPropertyTable incomePropertyTable = new FightPropertyTable();
        try
        {
            BuffEffectInfo damageInfo = spell.GetBuffEffectInfoByType(2);
            if (damageInfo != null)
            {
                incomePropertyTable.atk = damageInfo.effectPropertyValue;
                incomePropertyTable.atkPercent = damageInfo.effectPropertyPercent;
            }
            if (buffInfo.IsBase)
            {
                this.damageFightProperty = incomePropertyTable.CalculateAdditionFightProperty(sourceSprite.GetInfoFightProperty());
            }
            else
            {
                this.damageFightProperty = incomePropertyTable.CalculateAdditionFightProperty(sourceSprite.GetFightProperty());
            }
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log("DamageDurationBuff, BuffId = " + buffInfo.id + sourceSprite.id+", ex = "+ex.ToString());
        }
    }

    /// <summary>
    /// Starts the ticking coroutine on GameManager and then marks the effect applied; if starting
    /// fails the flag stays false, so a later active Balance tries again.
    /// </summary>
    public override void DoItAtOnce()
    {
        try
        {
            GameManager.GetInstance().StartCoroutine(IntervalDamage());
            base.DoItAtOnce();
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log("doatitonce : DamageDurationBuff, BuffId = " + this.myBuffInfo.id + ", sourceSpriteId = " + this.GetSourceSprite().id + ", ex = " + ex.ToString());
        }
    }

    /// <summary>
    /// Deals the stored damage every effectIntervalTime seconds while the buff lasts, then one last
    /// hit that runs whether the loop ended by timeout, removal or the target's death. Times are
    /// whole seconds from GetCurrentTime. Example: duration 5 and interval 1 give hits at elapsed
    /// 1, 2, 3 and 4 plus the final one, five in all.
    /// </summary>
    public IEnumerator IntervalDamage()
    {        
        float time = GetCurrentTime();
        AbsWarship targetShip = this.GetTargetSprite() as AbsWarship;
        WarShip ship = targetShip.warShip;
        // Both spray effects are told not to expire on their own, so they are destroyed at the end
        // of this coroutine.
        SelfDisappear effect1 = EffectController.instance.Play(EffectConfig.Spray_01, Quaternion.identity, ship.transform.position, ship.gameObject, false);
        effect1.SetIsTimeDestory(false);
        SelfDisappear effect2 = EffectController.instance.Play(EffectConfig.Spray_02, Quaternion.identity, ship.transform.position, ship.gameObject, false);
        effect2.SetIsTimeDestory(false);

        float intervalTime = GetCurrentTime();       
                
        //减少绿蛇buff伤害
        float damage = this.damageFightProperty.atk;
        // Damage is halved once, at the start, when the source's commander ship is found and
        // already dead; e.g. 300 becomes 150.
        AbsWarship commandership = battleController.GetCommaderShip((AbsWarship)this.GetSourceSprite());
        if (commandership != null && commandership.isDead)
        {
            damage = damage / 2;
        }

        
        while (!isRemove && !targetShip.isDead && GetCurrentTime() - time < this.myBuffInfo.durationTime)
        {
            //合理分配 不能落单
            if (GetCurrentTime() - intervalTime >= this.myBuffInfo.effectIntervalTime)
            {
                intervalTime = GetCurrentTime();
                targetShip.Damage((AbsWarship)this.GetSourceSprite(), damage);
            }
            else
            {
                // A pass that deals no damage waits two frames, one that does waits one.
                yield return 1;
            }

            yield return 1;
        }

        intervalTime = GetCurrentTime();
        targetShip.Damage((AbsWarship)this.GetSourceSprite(), damage);
        effect1.DestoryEffect();
        effect2.DestoryEffect();
    }

    /// <summary>
    /// Flags the coroutine to stop before unlinking.
    /// </summary>
    public override void RemoveFromChainList()
    {
        isRemove = true;
        base.RemoveFromChainList();
    }

    /// <summary>
    /// Looked up anew on each access; null when the battle handler is not a BattleController.
    /// </summary>
    BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }
}
/// <summary>
/// 在一段时间对单个目标单次伤害
/// </summary>
public class DamageOnetimesBuff : BuffDecorator
{
    private FightProperty damageFightProperty = new FightProperty();

    /// <summary>
    /// Computes damage from effect type 1 as DamageDurationBuff does and fires it at once, so the
    /// inner buff must already lead to a target; otherwise the exception is logged and no damage is
    /// dealt.
    /// </summary>
    public DamageOnetimesBuff(AbsFightBuff component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite)
        : base(component, spell, buffInfo, sourceSprite)
    {        
        //更改成按次伤害，不存储具体的百分比，而是存储固定的伤害值
        FightPropertyTable incomePropertyTable = new FightPropertyTable();
        try
        {
            BuffEffectInfo damageInfo = spell.GetBuffEffectInfoByType(1);
            if (damageInfo != null)
            {
                incomePropertyTable.atk = damageInfo.effectPropertyValue;
                incomePropertyTable.atkPercent = damageInfo.effectPropertyPercent;
            }
            if (buffInfo.IsBase)
            {
                this.damageFightProperty = incomePropertyTable.CalculateAdditionFightProperty(sourceSprite.GetInfoFightProperty());
            }
            else
            {
                this.damageFightProperty = incomePropertyTable.CalculateAdditionFightProperty(sourceSprite.GetFightProperty());
            }
            DoItAtOnce();
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log("DamageDurationBuff, BuffId = " + buffInfo.id + ", sourceSpriteId = " + sourceSprite.id + ", ex = " + ex.ToString());
        }
    }

    /// <summary>
    /// Delivers the damage by building a big cannon shell at the target, tagging it with the source
    /// and target ships and the stored properties, and passing it straight to the target's
    /// OnReceiveDamage.
    /// </summary>
    public override void DoItAtOnce()
    {
        try
        {
            var targetSprite = this.GetTargetSprite();
            AbsWarship warship = (AbsWarship)targetSprite;

            Shell shell = BulletController.Instance.GetBullet("cannonBall4_big", warship.warShip.transform.position, Vector3.zero);
            shell.isDamage = true;
            shell.SetInfoId(303);
            shell.ship = (this.GetSourceSprite() as AbsWarship).warShip;
            shell.target = warship.warShip;
            shell.SetFightProperty(this.damageFightProperty);
            warship.warShip.OnReceiveDamage(shell, true);

            base.DoItAtOnce();
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log("doatitonce : DamageDurationBuff, BuffId = " + this.myBuffInfo.id + ", sourceSpriteId = " + this.GetSourceSprite().id + ", ex = " + ex.ToString());
        }
    }

    /// <summary>
    /// Never active, so Balance does not fire the damage again; the layer stays until its
    /// removeStage.
    /// </summary>
    protected override bool IsActive()
    {
        return false;
    }
}
/// <summary>
/// 在一段时间给自己加血
/// </summary>
public class HealDurationBuff : BuffDecorator
{
    bool isRemove = false;
    private int iPreviousEffectTime = 0;    
    private FightProperty healFightProperty = new FightProperty();

    /// <summary>
    /// Heal per tick is the source's atk times hpPercent over 10000 plus the flat hp of effect type
    /// 3; e.g. atk 2000, hpPercent 1500 and hp 100 give 2000 × 0.15 + 100 = 400. The source's base
    /// info properties are used when IsBase is set.
    /// </summary>
    public HealDurationBuff(AbsFightBuff component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite)
        : base(component, spell, buffInfo, sourceSprite)
    {
        try
        {
            FightPropertyTable totalTable = new FightPropertyTable();
            BuffEffectInfo propInfo = spell.GetBuffEffectInfoByType(3);
            if (propInfo != null)
            {
                totalTable.hp = propInfo.effectPropertyValue;
                totalTable.hpPercent = propInfo.effectPropertyPercent;
            }
            if (buffInfo.IsBase)
            {
                FightProperty babelFightProperty = sourceSprite.GetInfoFightProperty();
                healFightProperty.hp = babelFightProperty.atk * (totalTable.hpPercent / 10000f) + totalTable.hp;
            }
            else
            {
                FightProperty targetFightProperty = sourceSprite.GetFightProperty();
                healFightProperty.hp = targetFightProperty.atk * (totalTable.hpPercent / 10000f) + totalTable.hp;
            }

            iPreviousEffectTime = GetCurrentTime();
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log("HealDurationBuff, BuffId = " + buffInfo.id + ", sourceSpriteId = " + sourceSprite.id + ", ex = " + ex.ToString());
        }
        
    }

    /// <summary>
    /// Starts the heal coroutine and marks the effect applied; a failure is swallowed and leaves
    /// the flag false.
    /// </summary>
    public override void DoItAtOnce()
    {
        try
        {
            GameManager.GetInstance().StartCoroutine(IntervalHealHealeh());
            base.DoItAtOnce();
        }
        catch (System.Exception)
        {
        }
        
    }    

    /// <summary>
    /// Heals immediately, then every effectIntervalTime seconds while the buff lasts, and removes
    /// itself at the end. isRemove is tested first in the loop because after unlinking the target
    /// can no longer be looked up through the chain.
    /// </summary>
    public IEnumerator IntervalHealHealeh()
    {
        float time = GetCurrentTime();
        float intervalTime = GetCurrentTime();
        intervalTime = GetCurrentTime();
        GetTargetSprite().HealHealth(healFightProperty.hp);
        while (!isRemove && !(this.GetTargetSprite() as AbsWarship).isDead && GetCurrentTime() - time < this.myBuffInfo.durationTime)
        {
            //合理分配 不能落单
            if (GetCurrentTime() - intervalTime >= this.myBuffInfo.effectIntervalTime)
            {
                intervalTime = GetCurrentTime();
                GetTargetSprite().HealHealth(healFightProperty.hp);
            }
            yield return 1;
        }

        RemoveFromChainList();        
    }

    /// <summary>
    /// Guarded so it runs once, since both the coroutine's end and Balance's removeStage check can
    /// call it.
    /// </summary>
    public override void RemoveFromChainList()
    {
        if (!isRemove)
        {
            isRemove = true;
            base.RemoveFromChainList();
        }
    }
}
/// <summary>
/// 一次性治疗buff，目前是只治疗血
/// </summary>
public class HealOnetimeBuff : BuffDecorator
{
    FightProperty myBuffIncreaseProperty = new FightProperty();    
    /// <summary>
    /// Computes the heal as HealDurationBuff does and applies it during construction.
    /// </summary>
    public HealOnetimeBuff(AbsFightBuff component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite)
        : base(component, spell, buffInfo, sourceSprite)
    {
        try
        {
            FightPropertyTable totalTable = new FightPropertyTable();
            BuffEffectInfo propInfo = spell.GetBuffEffectInfoByType(3);
            if (propInfo != null)
            {
                totalTable.hp = propInfo.effectPropertyValue;
                totalTable.hpPercent = propInfo.effectPropertyPercent;
            }
            if (buffInfo.IsBase)
            {
                FightProperty babelFightProperty = sourceSprite.GetInfoFightProperty();
                myBuffIncreaseProperty.hp = babelFightProperty.atk * (totalTable.hpPercent / 10000f) + totalTable.hp;
            }
            else
            {
                var sourceFightProperty = sourceSprite.GetFightProperty();
                myBuffIncreaseProperty.hp = sourceFightProperty.atk * (totalTable.hpPercent / 10000f) + totalTable.hp;
            }
            DoItAtOnce();
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log("HealOnetimeBuff, BuffId = " + buffInfo.id + ", sourceSpriteId = " + sourceSprite.id + ", ex = " + ex.ToString());
        }
        
    }

    /// <summary>
    /// The heal is truncated to int and applied only when positive; e.g. 399.9 heals 399 and a
    /// negative value heals nothing.
    /// </summary>
    public override void DoItAtOnce()
    {
        try
        {
            MySprite sprite = this.GetTargetSprite();
            int valueInt = (int)myBuffIncreaseProperty.hp;
            if (valueInt > 0)
            {
                sprite.HealHealth(valueInt);
            }
            base.DoItAtOnce();
        }
        catch (System.Exception)
        {
        }        
    }

    /// <summary>
    /// Forces removal on the first Balance after the inner layers are balanced, so this layer never
    /// takes the base apply or clear steps.
    /// </summary>
    public override void Balance(int launchingStage)
    {
        if (this.component != null)
            this.component.Balance(launchingStage);
        this.CheckExpire(true);
    }

    protected override bool IsActive()
    {        
        return false;
    }
}
/// <summary>
///    怒气BUFF
/// </summary>
public class RageBuff : BuffDecorator
{
    private float addRage;

    /// <summary>
    /// 创建怒气Buff
    /// </summary>
    /// <param name="component"></param>
    /// <param name="buffInfo"></param>
    public RageBuff(AbsFightBuff component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite)
        : base(component, spell, buffInfo, sourceSprite)
    {
        try
        {
            BuffEffectInfo buffEffectInfo = spell.GetBuffEffectInfoByType(31);
            // Rage is the flat value plus the percent of a 1000 base; e.g. value 50 and percent
            // 2000 give 50 + 1000 × 0.2 = 250. Effect type 31 is read without a null check, so a
            // missing entry is logged and leaves addRage at 0.
            this.addRage = buffEffectInfo.effectPropertyValue + ((float)1000 * (buffEffectInfo.effectPropertyPercent / 10000f));
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log("RageBuff, BuffId = " + buffInfo.id + ", sourceSpriteId = " + sourceSprite.id + ", ex = " + ex.ToString());
        }
    }

    /// <summary>
    /// Runs on the first Balance, since IsActive is always true here: when the target's warship
    /// object still exists it plays the rage effect, adds the rage and shows it as a blue number,
    /// and then the layer removes itself either way.
    /// </summary>
    public override void DoItAtOnce()
    {
        if (GetTargetWarShip().warShip)
        {
            SelfDisappear effect1 = EffectController.instance.Play(EffectConfig.AngerExplosion_01, Quaternion.identity, GetTargetWarShip().warShip.transform.position, GetTargetWarShip().warShip.gameObject, false);            
            GetTargetWarShip().warShip.shipData.AddRageValue(this.addRage);
            if (GetTargetWarShip().warShip.bloodText != null)
            {
                GetTargetWarShip().warShip.bloodText.Add((int)(this.addRage), Color.blue, 0.5f);
            }
        }
        base.DoItAtOnce();
        RemoveFromChainList();
    }

    protected override bool IsActive()
    {
        return true;
    }
}
/// <summary>
/// 对某一部位额外增加全局伤害比率
/// </summary>
public class UnitAmplifyDamageBuff : BuffDecorator
{    
    /// <summary>
    /// 大炮伤害比率
    /// </summary>
    private int mainGunDamage;
    /// <summary>
    /// 指挥塔伤害比率
    /// </summary>
    private int commanderTowerDamage;
    /// <summary>
    /// 柴油机伤害比率
    /// </summary>
    private int boilerDamage;
    /// <summary>
    /// 雷达
    /// </summary>
    private int radarDamage;
    /// <summary>
    /// 船体
    /// </summary>
    private int warshipIslandDamage;

    /// <summary>
    /// Reads only the percent part of effect types 14 to 18, one per unit part; missing entries
    /// leave that part at 0.
    /// </summary>
    public UnitAmplifyDamageBuff(AbsFightBuff component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite)
        : base(component, spell, buffInfo, sourceSprite)
    {
        try
        {
            BuffEffectInfo effectInfo = spell.GetBuffEffectInfoByType(14);
            if (effectInfo != null)
            {
                this.mainGunDamage = effectInfo.effectPropertyPercent;
            }
            effectInfo = spell.GetBuffEffectInfoByType(15);
            if (effectInfo != null)
            {
                this.commanderTowerDamage = effectInfo.effectPropertyPercent;
            }
            effectInfo = spell.GetBuffEffectInfoByType(16);
            if (effectInfo != null)
            {
                this.boilerDamage = effectInfo.effectPropertyPercent;
            }
            effectInfo = spell.GetBuffEffectInfoByType(17);
            if (effectInfo != null)
            {
                this.radarDamage = effectInfo.effectPropertyPercent;
            }
            effectInfo = spell.GetBuffEffectInfoByType(18);
            if (effectInfo != null)
            {
                this.warshipIslandDamage = effectInfo.effectPropertyPercent;
            }
        }
        catch (System.Exception)
        {
        }
    }
    
    /// <summary>
    /// Sums the inner layers' value and, when active, this layer's value for the asked unit type;
    /// other unit types add nothing. Example: inner 500 plus an active mainGunDamage of 300 gives
    /// 800 for MAINGUN.
    /// </summary>
    public override int GetUnitAmplifyDamage(UnitType unitType)
    {
        int value = 0;
        if (this.component != null)
        {
            value += this.component.GetUnitAmplifyDamage(unitType);            
        }
        if (this.IsActive())
        {
            switch (unitType)
            {
                case UnitType.MAINGUN:
                    value += this.mainGunDamage;
                    break;
                case UnitType.COMMANDERTOWER:
                    value += this.commanderTowerDamage;
                    break;
                case UnitType.BOILER:
                    value += this.boilerDamage;
                    break;
                case UnitType.RADAR:
                    value += this.radarDamage;
                    break;
                case UnitType.WARSHIPISLAND:
                    value += this.warshipIslandDamage;
                    break;
                default:
                    break;
            }

        }       
        return value;
    }
}

/// <summary>
/// 对某一部位额外增加伤害抗性比率
/// </summary>
public class UnitResistDamageBuff : BuffDecorator
{
    /// <summary>
    /// 大炮伤害比率
    /// </summary>
    private int mainGunDamage;
    /// <summary>
    /// 指挥塔伤害比率
    /// </summary>
    private int commanderTowerDamage;
    /// <summary>
    /// 柴油机伤害比率
    /// </summary>
    private int boilerDamage;
    /// <summary>
    /// 雷达
    /// </summary>
    private int radarDamage;
    /// <summary>
    /// 船体
    /// </summary>
    private int warshipIslandDamage;

    /// <summary>
    /// Same layout as UnitAmplifyDamageBuff, reading the percent part of effect types 19 to 23.
    /// </summary>
    public UnitResistDamageBuff(AbsFightBuff component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite)
        : base(component, spell, buffInfo, sourceSprite)
    {
        try
        {
            BuffEffectInfo effectInfo = spell.GetBuffEffectInfoByType(19);
            if (effectInfo != null)
            {
                this.mainGunDamage = effectInfo.effectPropertyPercent;
            }
            effectInfo = spell.GetBuffEffectInfoByType(20);
            if (effectInfo != null)
            {
                this.commanderTowerDamage = effectInfo.effectPropertyPercent;
            }
            effectInfo = spell.GetBuffEffectInfoByType(21);
            if (effectInfo != null)
            {
                this.boilerDamage = effectInfo.effectPropertyPercent;
            }
            effectInfo = spell.GetBuffEffectInfoByType(22);
            if (effectInfo != null)
            {
                this.radarDamage = effectInfo.effectPropertyPercent;
            }
            effectInfo = spell.GetBuffEffectInfoByType(23);
            if (effectInfo != null)
            {
                this.warshipIslandDamage = effectInfo.effectPropertyPercent;
            }
        }
        catch (System.Exception)
        {
        }
    }
    
    /// <summary>
    /// Adds up as GetUnitAmplifyDamage does, over the resist values.
    /// </summary>
    public override int GetUnitResistDamage(UnitType unitType)
    {
        int value = 0;
        if (this.component != null)
        {
            value += this.component.GetUnitResistDamage(unitType);
        }
        if (this.IsActive())
        {
            switch (unitType)
            {
                case UnitType.MAINGUN:
                    value += mainGunDamage;
                    break;
                case UnitType.COMMANDERTOWER:
                    value += commanderTowerDamage;
                    break;
                case UnitType.BOILER:
                    value += boilerDamage;
                    break;
                case UnitType.RADAR:
                    value += radarDamage;
                    break;
                case UnitType.WARSHIPISLAND:
                    value += warshipIslandDamage;
                    break;
                default:
                    break;
            }

        }        
        return value;
    }
}
/// <summary>
/// 眩晕Buff
/// </summary>
public class VertigoBuff : BuffDecorator
{
    /// <summary>
    /// 是否清除
    /// </summary>
    bool isRemove = false;
    /// <summary>
    /// 当前计时
    /// </summary>
    public float startTime;    
       
    /// <summary>
    /// 创建眩晕Buff
    /// </summary>
    /// <param name="component"></param>
    /// <param name="buffInfo"></param>
    public VertigoBuff(AbsFightBuff component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite)
        : base(component, spell, buffInfo, sourceSprite)
    {        
        try
        {
            // Set at construction, so CheckFightEffectState reports Vertigo as soon as the layer
            // is in the chain, before Balance first applies it.
            fightEffectStateId = FightEffectState.Vertigo;
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log("AdditionalBuff, BuffId = " + buffInfo.id + ", sourceSpriteId = " + sourceSprite.id + ", ex = " + ex.ToString());
        }        
    }

    /// <summary>
    /// Sets the state again, since RemoveEffect clears it on inactive stages. A durationTime of -1
    /// starts no timer, so the stun then lasts until the layer is removed some other way.
    /// </summary>
    public override void DoItAtOnce()
    {
        this.fightEffectStateId = FightEffectState.Vertigo;
        if (this.myBuffInfo.durationTime != -1)
        {
            GameManager.GetInstance().StartCoroutine(ContinuedTime());
        }
        base.DoItAtOnce();
    }

    /// <summary>
    /// Keeps the stuck effect on the ship until durationTime seconds have passed since startTime or
    /// the layer is removed, then removes the layer. startTime is read each frame, so ReStart
    /// extends the stun.
    /// </summary>
    public IEnumerator ContinuedTime()
    {
        WarShip ship = this.GetTargetWarShip().warShip;
        SelfDisappear effect1 = EffectController.instance.Play(EffectConfig.Stuck_01, Quaternion.identity, ship.transform.position, ship.gameObject, false);
        effect1.SetIsTimeDestory(false);
        
        startTime = GetCurrentTime();        
        float durationTime = this.myBuffInfo.durationTime;
        while (!isRemove && GetCurrentTime() - startTime < durationTime)
        {
            yield return 1;
        }
        effect1.DestoryEffect();
        RemoveFromChainList();
    }

    /// <summary>
    /// 重新计时
    /// </summary>
    public void ReStart()
    {
        startTime = GetCurrentTime();
    }

    /// <summary>
    /// Inactive unless the source is a warship; then the captain rule below may turn it off, and
    /// BuffInfo's trigger decides the rest.
    /// </summary>
    protected override bool IsActive()
    {
        if (GetSourceSprite() is AbsWarship)
        {
            if (this.GetSourceSprite() is AbsWarship)
            {
                AbsWarship source = this.GetSourceSprite() as AbsWarship; 
                // All four must hold: the buff's spell differs from the source ship's current
                // spell, its id is not 1502, and the source has a captain who is dead.
                if (this.sourceSpell != source.spell && this.sourceSpell.id != 1502 && (this.GetSourceSprite() as AbsWarship).GetCaptain() != null && (this.GetSourceSprite() as AbsWarship).GetCaptain().isDead)
                {//核心幻想，船长死船还在，buff没有效果。
                    return false;
                }
            }
            return base.IsActive();
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Guarded so the timer's end and a removeStage removal do not unlink the layer twice.
    /// </summary>
    public override void RemoveFromChainList()
    {
        if (!isRemove)
        {
            isRemove = true;
            base.RemoveFromChainList();
        }
    }

    /// <summary>
    /// Clears the stun only if it was applied, and resets isEffective so a later active Balance
    /// applies it again through DoItAtOnce, which also starts another timer when durationTime is
    /// not -1.
    /// </summary>
    public override void RemoveEffect()
    {
        if (this.isEffective)
        {
            this.fightEffectStateId = FightEffectState.Null;
            this.isEffective = false;
        }
    }

}
