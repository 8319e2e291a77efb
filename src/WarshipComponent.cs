/*
 * Resolves one shell hit against the wrapped warship. Damage is computed from the shell's attack
 * and the ship's flat and percentage reductions, halved when the attacker's commander ship is
 * sunk, raised to a floor and jittered by up to 1%, then subtracted from hp. In world-boss battles
 * against NPC ships, the WorldBossController's CanKillBoss flag decides whether hp may reach zero.
 * The hit is then reported to the BattleController, shown as floating text and rage when the view
 * has blood text, and the combat status is recomputed from hp. Most other IUnit members do nothing
 * or return fixed values.
 */
using UnityEngine;
using Util;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Leaf in the composite tree.
/// </summary>
public class WarshipComponent : IUnit
{
    /// <summary>
    /// Asks the ship on every access instead of caching; all hp reads and writes in this class go
    /// through it.
    /// </summary>
    protected FightProperty fightProperty
    {
        get { return ship.GetMyFightProperty(); }
    }

    /// <summary>
    /// Left null by the parameterless constructor, so any member that touches the ship needs the
    /// other constructor.
    /// </summary>
    private AbsWarship ship;
    protected CombatStatus unitBattleState;

    public WarshipComponent(AbsWarship ship)
    {
        this.ship = ship;
    }

    public WarshipComponent()
    {
    }

    /// <summary>
    /// Looked up through the game manager on every access.
    /// </summary>
    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public void BeAttack(Shell gunBullet) // This interface is for a leaf.
    {
        AbsWarship enemyShip = gunBullet.ship.shipData;

        // reductionPercent is in ten-thousandths; e.g. atk 500, reduction 100, reductionPercent
        // 2000 gives (500-100)*(1-0.2)=320.
        float damageValue = (gunBullet.GetFightProperty().atk - ship.GetFightProperty().reduction) * (1 - ship.GetFightProperty().reductionPercent / 10000f);

        // Divisor for both the damage floor and the rage gain below.
        int mainCannonCount = enemyShip.GetMainCannonAndPosCount();

        //如果指挥官被击沉需要将对我伤害 减半
        AbsWarship commaderWarShip = battleController.GetCommaderShip(enemyShip);
        if (commaderWarShip != null && commaderWarShip.isDead)
        {
            damageValue = damageValue / 2;
        }

        //如果伤血小于0.1*每击伤血 伤血等于0.1*每击伤血
        if (damageValue < gunBullet.ship.shipData.EnterBattleAttack / mainCannonCount * 0.1f)
        {
            // Floor is a tenth of the attacker's EnterBattleAttack per cannon; 1200 attack over 4
            // cannons gives 30, which also replaces a negative result.
            damageValue = gunBullet.ship.shipData.EnterBattleAttack / mainCannonCount * 0.1f;
        }

        // ±1% jitter: 320 becomes a value between 316.8 and 323.2.
        damageValue += UnityEngine.Random.Range(-damageValue * 0.01f, damageValue * 0.01f);

        //大本营boss战击沉结算
        if (battleController.battleMode == BattleMode.WorldBoss && ship.isNPC)
        {
            WorldBossController handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;

            // Fraction of maximum hp remaining, e.g. 0.02 means 2%.
            float hp = (ship.GetFightProperty().hp / ship.GetFightProperty().hpVolume);
            // At or below 2% without CanKillBoss, the hit leaves hp unchanged.
            if (!handler.CanKillBoss && hp <= 0.02f)
            {

            }
            else if (handler.CanKillBoss)
            {
                fightProperty.hp = System.Math.Max(fightProperty.hp - damageValue, 0);
            }
            else
            {
                // Without CanKillBoss, hp is clamped at 1 so the boss cannot sink.
                fightProperty.hp = System.Math.Max(fightProperty.hp - damageValue, 1);
            }
        }
        else
        {
            fightProperty.hp = System.Math.Max(fightProperty.hp - damageValue, 0);
        }
        if (damageValue > 0 && gunBullet.ship != null && gunBullet.ship.shipData != null)
        {
            // The last argument scales the hit by the attacker's cannon count, truncated to int.
            battleController.RecordShipDamage(gunBullet.isSpellBall, gunBullet.ship.shipData, damageValue, (int)(damageValue * gunBullet.ship.shipData.GetMainCannonAndPosCount()));
        }

        //判断是否有hud文字效果
        if (ship.shipView.bloodText)
        {
            // Text is anchored at the shell's viewport position, lifted by up to 0.05.
            Vector3 pos = CameraControl.Instance.cam.WorldToViewportPoint(gunBullet.transform.position);
            float moveUp = UnityEngine.Random.Range(0, 0.05f);
            pos = new Vector3(pos.x, pos.y + moveUp, pos.z);

            // A spell hit wins over a crit when both are set.
            HUDNumText.NumType type = HUDNumText.NumType.Hit;
            if (gunBullet.isSpellBall)
            {
                type = HUDNumText.NumType.SpellHit;
            }
            else if (gunBullet.IsCrit)
            {
                type = HUDNumText.NumType.BigHit;
            }

            bool playSound = false;
            if (gunBullet.isSpellBall)
            {
                playSound = true;
            }
            if (ship.shipView.bloodNumText != null)
            {
                // Displayed number is truncated toward zero.
                ship.shipView.bloodNumText.Add((int)damageValue, type, 0.5f, Vector3.zero, playSound, true);
            }
            //检查大本营boss是否挂了
            if (battleController.battleMode == BattleMode.WorldBoss)
            {
                WorldBossController handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
                //过滤生命化伤害
                if (enemyShip.id != handler.BossId)
                {
                    // Adds the shell's raw atk, not the computed damage, and only when the
                    // attacker is not the boss.
                    battleController.DamageValue += (int)gunBullet.GetFightProperty().atk;
                }

                // When fFireNum is below mFireNum and this is the first enemy ship, it is sunk
                // outright and both counters and CanKillBoss are reset.
                if (handler.fFireNum < handler.mFireNum)
                {
                    if (GetWarShip() == battleController.enemyFightCorps.GetShipList()[0])
                    {
                        this.GetWarShip().GetMyFightProperty().hp = 0;
                        handler.fFireNum = 0;
                        handler.mFireNum = 0;
                        handler.CanKillBoss = false;
                    }
                }
            }
            else if (battleController.battleMode == BattleMode.GuildGuanka)
            {
                GuildGuankaController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController;

                if (!enemyShip.IsEnemy)
                {
                    battleController.DamageValue += (int)gunBullet.GetFightProperty().atk;
                }
            }
            // Rage gain is 40 split across cannons; 4 cannons give 10. It is only granted when
            // blood text is enabled.
            float delta = 40f / gunBullet.ship.shipData.GetMainCannonAndPosCount();
            this.ship.AddRageValue(delta);
        }


        // Runs whether or not the text branch was taken.
        UpdateBattleState(damageValue);
    }

    public void UpdateBattleState(float damage)
    {
        CombatStatus worldComponentState = unitBattleState;

        // hpVolume truncated to int; hp 0 gives Wreck, 0 < hp < max gives CatchFire, hp at or
        // above max gives Normal, and any other value keeps the previous status.
        int hp = (int)GetWarShip().GetFightProperty().hpVolume;
        if (fightProperty.hp == 0)
        {
            worldComponentState = CombatStatus.Wreck;
        }
        else if (fightProperty.hp > 0 && fightProperty.hp < hp)
        {
            worldComponentState = CombatStatus.CatchFire;
        }
        else if (fightProperty.hp >= hp)
        {
            worldComponentState = CombatStatus.Normal;
        }

        // The view is updated before the new status is stored; a missing view only logs an error.
        if (ship.shipView != null)
            ship.shipView.UpdateState(damage);
        else
        {
            Debug.LogError("Don't find the ship model!");
        }
        unitBattleState = worldComponentState;
    }

    public void Replace(IUnit targetUnit)
    {
        return;
    }

    public void GetDeFightProperty(FightProperty tFightProperty)
    {
        return;
    }

    /// <summary>
    /// Returns Normal no matter what unitBattleState holds.
    /// </summary>
    public CombatStatus GetUnitBattleState()
    {
        return CombatStatus.Normal;
    }

    public void SetUnitBattleState(CombatStatus unitBattleState)
    {
        return;
    }

    public UnitState GetUnitState()
    {
        return UnitState.NORMAL;
    }

    public void SetUnitState(UnitState unitState)
    {
        return;
    }

    public void RepairUnit(int unitInfoId)
    {
    }

    public void RepairAllUnits()
    {

    }

    public float GetAllUnitsRepairFee()
    {
        return 0;
    }

    /// <summary>
    /// Composite tree.
    /// </summary>
    public void SetComponent(IUnit unit)
    {
        return;
    }

    public void SetParentComponent(IUnit unit)
    {
        return;
    }
    public IUnit GetParentComponent()
    {
        // A leaf keeps no parent link here.
        return null;
    }

    public void Damage(IUnit targetUnit, float damageValue)
    {
        return;
    }

    public void SetCoordinate(UnitType typeId, int unitId, Vector3 coordinate, Unit tUnitView)
    {
        return;
    }

    public List<IUnit> GetUnitsInfo()
    {
        // A fresh empty list on every call, since a leaf has no children.
        return new List<IUnit>();
    }

    public bool IsDead()
    {
        // Zero or negative hp counts as dead.
        if (fightProperty.hp > 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void WriteToServer(ByteBuffer reportBuffer)
    {
        // The fields are written in this order, with the ship's hp truncated to int last.
        reportBuffer.WriteByte((byte)0); //ship type
        reportBuffer.WriteInt16((short)0); //sid
        reportBuffer.WriteByte(0); //not reinforcement ship
        reportBuffer.WriteInt32((int)fightProperty.hp);
        Debug.Log($"Ship Health = {fightProperty.hp}");
    }

    public AbsWarship GetWarShip()
    {
        return ship;
    }

    public int GetUnitCountByType(UnitType type)
    {
        return 0;
    }


    public void ReSetHp()
    {

    }

}
