/*
 * Contract for a battle unit. It can take a component IUnit, set and get a parent unit, list its
 * units and count them by UnitType. Other members cover taking hits and damage, combat and unit
 * states, repair and repair fees, coordinates, death, resetting HP and writing a report to a
 * ByteBuffer.
 */
using UnityEngine;
using System.Collections.Generic;
public interface IUnit  
{
    void BeAttack(Shell gunBullet);
    void Replace(IUnit targetUnit);
    void UpdateBattleState(float damage);
    void GetDeFightProperty(FightProperty fightProperty);
    CombatStatus GetUnitBattleState();
    void SetUnitBattleState(CombatStatus unitBattleState);
    UnitState GetUnitState();
    void SetUnitState(UnitState unitState);
    void RepairUnit(int unitTypeId);
    void RepairAllUnits();
    float GetAllUnitsRepairFee();
    void SetComponent(IUnit unit);
    void SetParentComponent(IUnit unit);
    IUnit GetParentComponent();
    void Damage(IUnit targetUnit, float damageValue);
    void SetCoordinate(UnitType typeId, int unitId, Vector3 coordinate, Unit tUnitView);
    List<IUnit> GetUnitsInfo();
    bool IsDead();
    void WriteToServer(Util.ByteBuffer reportBuffer);
    AbsWarship GetWarShip();
    int GetUnitCountByType(UnitType type);
    void ReSetHp();

}
