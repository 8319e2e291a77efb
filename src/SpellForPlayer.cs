using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A captain's skill as the player holds it (id, level, open or not) and its use in a fight: the
/// base use puts the skill's buffs on the targets. The effect ids below are those of the buff
/// tables' effectPropertyId (see BuffEffectPropertyDefine).
/// </summary>
public class SpellForPlayer
{
    public const int SINGLE_LOSSING = 1;
    public const int CONTINUE_LOSSING = 2;
    public const int HEAL = 3;
    public const int HP = 4;
    public const int ATTACK = 5;
    public const int ATTACK_SPEED = 7;
    public const int SPEED = 8;
    public const int RANGE = 9;
    public const int ALL_ATTRIBUTES = 13;
    public const int DODGE = 25;
    public const int HIT = 26;
    public const int CRIT = 27;
    public const int RESIST_CRIT = 28;
    public const int VERTIGO = 29;
    public const int CAPTAIN_RESIST_CRIT = 30;
    public const int RAGE = 31;
    public const int DAMAGE_REGIONS = 32;
    public const int ENEMY_SHIP_ONTOLOGY_INCURACY_INCREASE = 33;
    public const int ENEMY_SHIP_ONTOLOGY_INCURACY_REDUCE = 34;
    public const int ENEMY_SHIP_MOVING_INCURACY_INCREASE = 35;
    public const int ENEMY_SHIP_MOVING_INCURACY_REDUCE = 36;
    public const int ENEMY_SHIP_AIRCRAFT_INCURACY_INCREASE = 37;
    public const int ENEMY_SHIP_AIRCRAFT_INCURACY_REDUCE = 38;
    public const int ENEMY_IS_MOVING_INCURACY_INCREASE = 39;
    public const int ENEMY_IS_MOVING_INCURACY_REDUCE = 40;
    public const int ENEMY_IS_AIRCRAFT_INCURACY_INCREASE = 41;
    public const int ENEMY_IS_AIRCRAFT_INCURACY_REDUCE = 42;

    public int id;
    public int level = 1;
    public byte isOpen;
    public byte captainPrometLv;

    public SpellInfo spellInfo
    {
        get { return SpellPool.GetInfo(id); }
    }

    public string GetDes()
    {
        return spellInfo != null ? spellInfo.GetDes(level) : string.Empty;
    }

    public virtual IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
        AddBuffToTarget(myShip, targetList);
        yield break;
    }

    /// <summary>
    /// The first effect of this skill's buffs (at the captain's promotion level) with that effect id.
    /// </summary>
    public BuffEffectInfo GetBuffEffectInfoByType(int type)
    {
        SpellInfo info = spellInfo;
        if (info == null)
            return null;
        foreach (BuffInfo buff in info.GetBuffList())
        {
            foreach (BuffEffectInfo effect in buff.GetBuffEffectInfoList(captainPrometLv))
            {
                if (effect.effectPropertyId == type)
                    return effect;
            }
        }
        return null;
    }

    public void AddBuffToTarget(AbsWarship myShip, List<AbsWarship> targetList)
    {
        AddBuffs(myShip, targetList, true);
    }

    /// <summary>
    /// As AddBuffToTarget, less the buffs that deal damage (the skill's shells do that).
    /// </summary>
    public void AddBuffToTargetNoDamage(AbsWarship myShip, List<AbsWarship> targetList)
    {
        AddBuffs(myShip, targetList, false);
    }

    private void AddBuffs(AbsWarship myShip, List<AbsWarship> targetList, bool withDamage)
    {
        SpellInfo info = spellInfo;
        if (info == null || targetList == null)
            return;
        foreach (AbsWarship target in targetList)
        {
            if (target == null || target.fightBuffController == null)
                continue;
            foreach (BuffInfo buff in info.GetBuffList())
            {
                List<BuffEffectInfo> effects = buff.GetBuffEffectInfoList(captainPrometLv);
                if (!withDamage && effects.Count > 0 && (effects[0].effectPropertyId == SINGLE_LOSSING || effects[0].effectPropertyId == CONTINUE_LOSSING))
                    continue;
                target.fightBuffController.AddFightBuff(myShip, this, buff);
            }
        }
    }
}
