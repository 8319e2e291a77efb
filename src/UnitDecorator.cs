/*
 * Wraps one warship unit around an IUnit component. The unit's own id, type, level-up state,
 * combat state and hp live here. Attacks, battle-state updates, defence properties and the owning
 * ship are passed through to the component whenever one is set. ReSetHp takes hp from the unit
 * info row, and Damage lowers hp to zero and marks a wreck.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// A unit of a warship (gun, tower, boiler, radar, island) wrapped around the ship's component: it
/// keeps its own id, level row, health and state, and hands the rest to the component.
/// </summary>
public class UnitDecorator : IUnit
{
    public int id;
    public UnitType type;
    public int unitInfoId;
    public float hp;
    protected IUnit component;
    protected UnitState unitState = UnitState.NORMAL;
    protected CombatStatus battleState = CombatStatus.Normal;
    protected IUnit parent;
    private MyTime levelUpTime;

    public UnitDecorator()
    {
    }

    public UnitDecorator(IUnit unit)
    {
        component = unit;
    }

    public UnitInfo unitInfo
    {
        // Looked up by unitInfoId on every read, so this is null until UnitPool has loaded and for
        // an unknown id.
        get { return UnitPool.GetUnitInfo(unitInfoId); }
    }

    /// <summary>
    /// Declared with new, this hides object.GetType only for calls made through a UnitDecorator
    /// reference; a call through an object reference still returns the runtime type.
    /// </summary>
    public new UnitType GetType()
    {
        return type;
    }

    public void StartLevelUp(int timeLeft)
    {
        unitState = UnitState.LEVELING;
        // Without a TimeManager a plain MyTime is used; in both cases currentTime is then set to
        // the time left.
        levelUpTime = TimeManager.GetInstance() != null ? TimeManager.GetInstance().AddTime(timeLeft) : new MyTime();
        levelUpTime.currentTime = timeLeft;
    }

    public MyTime GetLevelUpTime()
    {
        return levelUpTime;
    }

    /// <summary>
    /// The upgrade's time is up: the server is told, and the unit is back in use.
    /// </summary>
    public void SendFinishLevelUp()
    {
        AbsWarship ship = GetWarShip();
        // With no component or no ship nothing is sent, but the unit still returns to normal and
        // its timer is dropped.
        if (ship != null)
            ShipHouseAction.GetInstance().FinishLevelUp(ship.id, type, 0);
        unitState = UnitState.NORMAL;
        levelUpTime = null;
    }

    public void BeAttack(Shell gunBullet)
    {
        if (component != null)
            component.BeAttack(gunBullet);
    }

    public void Replace(IUnit targetUnit)
    {
        component = targetUnit;
    }

    public void UpdateBattleState(float damage)
    {
        if (component != null)
            component.UpdateBattleState(damage);
    }

    public void GetDeFightProperty(FightProperty fightProperty)
    {
        if (component != null)
            component.GetDeFightProperty(fightProperty);
    }

    public CombatStatus GetUnitBattleState()
    {
        return battleState;
    }

    public void SetUnitBattleState(CombatStatus state)
    {
        battleState = state;
    }

    public UnitState GetUnitState()
    {
        return unitState;
    }

    public void SetUnitState(UnitState state)
    {
        unitState = state;
    }

    public void RepairUnit(int unitTypeId)
    {
        if ((int)type == unitTypeId)
            ReSetHp();
    }

    public void RepairAllUnits()
    {
        ReSetHp();
    }

    public float GetAllUnitsRepairFee()
    {
        return 0;
    }

    public void SetComponent(IUnit unit)
    {
        component = unit;
    }

    public void SetParentComponent(IUnit unit)
    {
        parent = unit;
    }

    public IUnit GetParentComponent()
    {
        return parent;
    }

    public void Damage(IUnit targetUnit, float damageValue)
    {
        // Hp is clamped at zero: hp 30 hit for 50 becomes 0, and the unit becomes a wreck.
        hp = Mathf.Max(hp - damageValue, 0);
        if (hp == 0)
            battleState = CombatStatus.Wreck;
    }

    public void SetCoordinate(UnitType typeId, int unitId, Vector3 coordinate, Unit tUnitView)
    {
        if (tUnitView != null)
            tUnitView.transform.localPosition = coordinate;
    }

    public List<IUnit> GetUnitsInfo()
    {
        return new List<IUnit> { this };
    }

    public bool IsDead()
    {
        return hp <= 0;
    }

    public void WriteToServer(ByteBuffer reportBuffer)
    {
        // Each unit is reported as a byte type, an Int16 id, a zero byte and an Int32 hp. The hp
        // is truncated from the float, so 12.7 is sent as 12.
        reportBuffer.WriteByte((byte)type);
        reportBuffer.WriteInt16((short)id);
        reportBuffer.WriteByte(0);
        reportBuffer.WriteInt32((int)hp);
    }

    public AbsWarship GetWarShip()
    {
        return component != null ? component.GetWarShip() : null;
    }

    public int GetUnitCountByType(UnitType unitType)
    {
        return unitType == type ? 1 : 0;
    }

    public void ReSetHp()
    {
        UnitInfo info = unitInfo;
        // An unknown unit info row gives hp 0, which IsDead treats as dead; the battle state
        // returns to Normal either way.
        hp = info != null ? info.myselfFightPropertyTable.hpVolume : 0;
        battleState = CombatStatus.Normal;
    }
}
