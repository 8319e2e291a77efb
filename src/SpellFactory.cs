/*
 * Builds the skill object for a skill id. CreatSpell looks the id up in SpellPool, picks the
 * subclass that matches the info's spellType and stores the id on it, so spellInfo later resolves
 * through the same pool. SpellAddProperty is both the fallback and the plain buff skill: it
 * filters targets and adds buffs, with no animation.
 */
using UnityEngine;
using System.Collections;

public class SpellAddProperty : SpellForPlayer
{
    public SpellAddProperty()
    { }

    /// <summary>
    /// The body runs on the first MoveNext and ends without yielding, so a caller that waits on
    /// this coroutine waits no frames.
    /// </summary>
    public override IEnumerator UseSpell(AbsWarship ship, System.Collections.Generic.List<AbsWarship> myWarshipList, System.Collections.Generic.List<AbsWarship> enemyWarshipList)
    {
        System.Collections.Generic.List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, ship, myWarshipList, enemyWarshipList);
        // Narrows the range filter's result to the spellTargetType ship types before any buff is
        // added.
        targetList = TargetFilterManager.GetInstance().FilterShipType(spellInfo.spellTargetType, targetList);

        // AddBuffToTarget adds damage buffs too, since this skill fires no shells.
        AddBuffToTarget(ship, targetList);

        yield break;
    }
}

public class SpellFactory {
	public SpellFactory(){ }

    /// <summary>
    /// 通过技能ID生存技能对象
    /// </summary>
    public static SpellForPlayer CreatSpell(int id)
    {
        // An unknown id gives null info, which skips the switch and returns null, so callers must
        // check the result.
        SpellInfo info = SpellPool.GetInfo(id);
        SpellForPlayer spell = null;
        if (info != null)
        {
            switch (info.spellType)
            {
                case SpellType.AddProperty:
                    spell = new SpellAddProperty();
                    break;
                case SpellType.SuShe:
                    spell = new SpellSuShe();
                    break;
                case SpellType.SuShe2:
                    spell = new SpellSuShe2();
                    break;
                case SpellType.PoJiaDan:
                    spell = new SpellPoJiaDan();
                    break;
                case SpellType.LiJiHuiFu:
                    spell = new SpellLiJiHuiFu();
                    break;
                case SpellType.HuanManHuiFu:
                    spell = new SpellHuanManHuiFu();
                    break;
                case SpellType.QunTiPaoJi:
                    spell = new SpellQunTiPaoJi();
                    break;
                case SpellType.JuJiZhiHuiTa:
                    spell = new SpellJuJiZhiHuiTa();
                    break;
                case SpellType.KongXi:
                    spell = new SpellKongXi();
                    break;
                case SpellType.XuanYun:
                    spell = new SpellXuanYun();
                    break;
                case SpellType.YuLei:
                    spell = new SpellYuLei();
                    break;
                case SpellType.HengPai:
                    spell = new SpellHengPai();
                    break;
                case SpellType.ShuPai:
                    spell = new SpellShuPai();
                    break;
                case SpellType.AddPropertyDriving:
                    spell = new SpellAddPropertyDriving();
                    break;
                case SpellType.DestoryToLeast:
                    spell = new SpellDestoryToLeast();
                    break;
                case SpellType.DestoryToMost:
                    spell = new SpellDestoryToMost();
                    break;
                case SpellType.AircraftCarrierLianShe:
                    spell = new AircraftCarrierLianShe();
                    break;
                case SpellType.AircraftCarrierHengPai:
                    spell = new AircraftCarrierHengPai();
                    break;
                case SpellType.AircraftCarrierShuPai:
                    spell = new AircraftCarrierShuPai();
                    break;
                case SpellType.AircraftCarrierQunTi:
                    spell = new AircraftCarrierQunTi();
                    break;

                // Any spellType without its own case gets a SpellAddProperty, so an unmapped type
                // still adds buffs instead of returning null.
                default:
                    spell = new SpellAddProperty();
                    break;
            }

            // Set after construction because every constructor takes no arguments; spellInfo reads
            // SpellPool by this id, and level stays at its default of 1.
            spell.id = id;
        }

        return spell;
    }
}
