/*
 * Checks the battle's rules for skills, buffs, trigger conditions and target filters in a live
 * stage 1 fight. Start builds the fleet, gives the first ship's captain the skills, refreshes
 * their buffs, starts the stage and waits until ships may fire, so every test works on real
 * WarShip objects. Tests then change health, positions or flags on the ships directly. They either
 * wait with RunUntil for the battle loop to react, or call ConditionFactory and
 * TargetFilterManager at once. Durations are read from the battle clock through Elapsed, so they
 * are in battle seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Table rows (Data/spell, buff, buffTriggerCondition): spell 1101 Self attack +50% for 5 s, 1102 all enemies
// 40 damage a second for 4 s, 1103 attack +100 while the ship's target is below half health.
public class BattleRuleTests
{
    static BattleController Battle()
    {
        // The current player's battle handler, which holds the clock, the fire switch and both
        // fleets.
        return (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
    }

    // Stage 1 under way with a captain holding the given skills on the first ship; the enemies take no
    // cannon damage, so the fight lasts.
    static WarShip Start(params int[] skills)
    {
        BattleTests.Fleet();
        // Spell 1103 is the last row these tests use, and the wait ensures the spell table is
        // loaded.
        Assert.True(StartTests.RunUntil(() => SpellPool.GetInfo(1103) != null, 500));
        WarshipController ships = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        Officer captain = new Officer { id = 1, infoId = 301 };
        foreach (int id in skills)
            captain.AddReceiveSpellInList(id, 1, 1);
        ships.GetWarshipList(true).Find(s => s.id == 20001).SetCaptain(captain);
        // The buffs come from this refresh, so it must run after the captain is set.
        WarshipController.RefreshSpellBuff(ships.GetWarshipList(true), ships.GetInTeamWarShip()); // as the fleet reply does
        ((GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA)).StartGuanka(1);
        // Waits up to 300 for the fight to be under way with firing allowed.
        Assert.True(StartTests.RunUntil(() => BattleController.gameState == FightStatus.Battle && Battle().isCanFire, 300));
        foreach (WarShip e in ShipController.Instance.GetShips(FightCamp.Enemy))
            e.shipData.GetFightProperty().reductionPercent = 10000;
        // The ship built from fleet ship 20001, the one that was given the captain.
        return ShipController.Instance.GetShips(FightCamp.Self).Find(s => s.shipData.id == 20001);
    }

    static float Atk(WarShip ship)
    {
        return ship.shipData.GetFightProperty().atk;
    }

    static float Elapsed()
    {
        // The stage clock counts down from 90, so a reading of 85 gives 5 seconds elapsed.
        return 90 - Battle().remainingTime.currentTime;
    }

    [Fact]
    public void ACaptainsSkillCastAtFullRageRaisesAttackForTheBuffsTime()
    {
        WarShip ship = Start(1101);
        float atk = Atk(ship);
        // Full rage lets the captain cast.
        ship.shipData.rageValue = AbsWarship.MaxRage;
        Assert.True(StartTests.RunUntil(() => Atk(ship) != atk, 100));
        // Attack is raised by half, within one decimal place: an attack of 200 becomes 300.
        Assert.Equal(atk * 1.5f, Atk(ship), 1);
        float cast = Elapsed();
        Assert.True(StartTests.RunUntil(() => Atk(ship) == atk, 1000));
        Assert.InRange(Elapsed() - cast, 4f, 6f); // five whole seconds of the battle clock
    }

    [Fact]
    public void DamageOverTimeTakesItsValueEachSecondForItsDuration()
    {
        WarShip ship = Start();
        AbsWarship enemy = ShipController.Instance.GetShips(FightCamp.Enemy)[0].shipData;
        SpellForPlayer fire = SpellFactory.CreatSpell(1102);
        float hp = enemy.GetFightProperty().hp;
        float start = Elapsed();
        // Firing stops so that only the buff changes the enemy's health.
        Battle().isCanFire = false;
        // Buff row 102 of spell 1102 is added with the ship as its caster.
        enemy.fightBuffController.AddFightBuff(ship.shipData, fire, BuffInfoPool.GetInfo(102));
        // The first tick takes 40.
        Assert.True(StartTests.RunUntil(() => enemy.GetFightProperty().hp == hp - 40, 200));
        // Waits past 7 seconds so the 4-second buff has surely ended before the total is checked.
        Assert.True(StartTests.RunUntil(() => Elapsed() - start > 7, 1000));
        // Four ticks for four seconds: one after each whole second, the last as it ends.
        Assert.Equal(hp - 4 * 40, enemy.GetFightProperty().hp, 1);
    }

    [Fact]
    public void AConditionalBuffFiresOnlyWhileItsConditionHolds()
    {
        WarShip ship = Start(1103);
        float atk = Atk(ship);
        List<AbsWarship> enemies = Battle().enemyFightCorps.GetShipList();
        // The predicate never holds, so this lets the battle run for its whole budget of 150 while
        // the enemies are at full health.
        StartTests.RunUntil(() => false, 150);
        Assert.Equal(atk, Atk(ship));
        // One below half of the maximum, so below half holds for whichever enemy is the target.
        enemies.ForEach(e => e.GetFightProperty().hp = e.GetFightProperty().hpVolume / 2 - 1);
        Assert.True(StartTests.RunUntil(() => Atk(ship) == atk + 100, 200));
        enemies.ForEach(e => e.GetFightProperty().hp = e.GetFightProperty().hpVolume);
        Assert.True(StartTests.RunUntil(() => Atk(ship) == atk, 200));
    }

    static bool Holds(int kind, int value, AbsWarship ship)
    {
        // Builds the condition for a kind and tests it on the ship with the given value. Values
        // are shares of 10000, so 5000 is half.
        return ConditionFactory.CreateCondition(kind).IsTrigger(ship, new BuffTriggerConditionInfo { Kind = kind, value = value }, null);
    }

    [Fact]
    public void HealthConditionsCompareWithTheirShareOfTheMaximumStrictly()
    {
        WarShip ship = Start();
        FightProperty fp = ship.shipData.GetFightProperty();
        // At exactly half, both below 5000 and more than 5000 are false, so both comparisons are
        // strict.
        fp.hp = fp.hpVolume / 2;
        Assert.False(Holds(ConditionTypeDefine.MYSELF_HP_BELOW, 5000, ship.shipData));
        Assert.False(Holds(ConditionTypeDefine.MYSELF_HP_MORE, 5000, ship.shipData));
        Assert.True(Holds(ConditionTypeDefine.MYSELF_HP_BELOW, 5001, ship.shipData));
        Assert.True(Holds(ConditionTypeDefine.MYSELF_HP_MORE, 4999, ship.shipData));
        // The target's health: no target yet is false.
        ship.hitTarget = null;
        // With no hit target, HP_BELOW is false even at 10000, the whole.
        Assert.False(Holds(ConditionTypeDefine.HP_BELOW, 10000, ship.shipData));
        ship.hitTarget = ShipController.Instance.GetShips(FightCamp.Enemy)[0];
        // A target at full health is below 10001 but not more than 10000.
        Assert.True(Holds(ConditionTypeDefine.HP_BELOW, 10001, ship.shipData));
        Assert.False(Holds(ConditionTypeDefine.HP_MORE, 10000, ship.shipData));
        // A friend in range below the share.
        WarShip friend = ShipController.Instance.GetShips(FightCamp.Self).Find(s => s != ship);
        // Moving the friend onto the ship puts it in range. At a quarter of its health it is below
        // 5000 but not below 2500.
        friend.transform.position = ship.transform.position;
        friend.shipData.GetFightProperty().hp = friend.shipData.GetFightProperty().hpVolume / 4;
        Assert.True(Holds(ConditionTypeDefine.FRIENDLY_HP_BELOW, 5000, ship.shipData));
        Assert.False(Holds(ConditionTypeDefine.FRIENDLY_HP_BELOW, 2500, ship.shipData));
    }

    [Fact]
    public void RangeCountHitAndUnknownConditions()
    {
        WarShip ship = Start();
        List<WarShip> enemies = ShipController.Instance.GetShips(FightCamp.Enemy);
        enemies[0].transform.position = ship.transform.position;
        // One enemy sits on the ship and the other is far away, so exactly one enemy is in range.
        enemies[1].transform.position = ship.transform.position + new Vector3(100000, 0, 0);
        // With one enemy in range, below 2 holds and below 1 does not.
        Assert.True(Holds(ConditionTypeDefine.ATTACK_RANGE_ENEMY_WARSHIP_NUMBER_BELOW, 2, ship.shipData));
        Assert.False(Holds(ConditionTypeDefine.ATTACK_RANGE_ENEMY_WARSHIP_NUMBER_BELOW, 1, ship.shipData));
        // "More" counts the value itself.
        Assert.True(Holds(ConditionTypeDefine.ATTACK_RANGE_ENEMY_WARSHIP_NUMBER_MORE, 1, ship.shipData));
        Assert.False(Holds(ConditionTypeDefine.ATTACK_RANGE_ENEMY_WARSHIP_NUMBER_MORE, 2, ship.shipData));
        // The ship is not attacking but is being attacked, so the hit condition fails and the
        // been-hit condition holds.
        ship.shipData.IsAttack = false;
        ship.shipData.IsBeAttack = true;
        Assert.False(Holds(ConditionTypeDefine.ATTACK_HIT_ENEMY_WARSHIP, 0, ship.shipData));
        Assert.True(Holds(ConditionTypeDefine.ATTACK_BE_ENEMY_WARSHIP_HIT, 0, ship.shipData));
        Assert.True(Holds(ConditionTypeDefine.UNCONDITIONAL, 0, ship.shipData));
        // An unknown kind gives null, and Holds would throw calling IsTrigger on it, so the
        // factory is checked directly.
        Assert.Null(ConditionFactory.CreateCondition(999));
    }

    [Fact]
    public void TargetFiltersPickByHealthRowAndSide()
    {
        WarShip ship = Start();
        List<AbsWarship> mine = Battle().selfFightCorps.GetShipList();
        List<AbsWarship> enemies = Battle().enemyFightCorps.GetShipList();
        // Health 10 makes enemies[0] the weakest, which leaves enemies[1] the strongest of the
        // two.
        enemies[0].GetFightProperty().hp = 10;
        TargetFilterManager f = TargetFilterManager.GetInstance();
        Assert.Same(enemies[0], f.Filter(TargetFilterType.EnemyHpLeast, ship.shipData, mine, enemies)[0]);
        Assert.Same(enemies[1], f.Filter(TargetFilterType.EnemyHpMost, ship.shipData, mine, enemies)[0]);
        // Self gives only the caster, and SelfAll gives both friendly ships.
        Assert.Equal(new List<AbsWarship> { ship.shipData }, f.Filter(TargetFilterType.Self, ship.shipData, mine, enemies));
        Assert.Equal(2, f.Filter(TargetFilterType.SelfAll, ship.shipData, mine, enemies).Count);
        // Slots 0 and 1 stand in the front row, in different columns.
        ship.hitTarget = null;
        // With the target cleared, the filters work from the slot layout: two ships for vertical
        // and one for horizontal.
        Assert.Equal(2, f.Filter(TargetFilterType.EnemyVertical, ship.shipData, mine, enemies).Count);
        Assert.Single(f.Filter(TargetFilterType.EnemyHorizontal, ship.shipData, mine, enemies));
        // An enemy at 0 health is left out of EnemyAll.
        enemies[0].GetFightProperty().hp = 0;
        Assert.Equal(new List<AbsWarship> { enemies[1] }, f.Filter(TargetFilterType.EnemyAll, ship.shipData, mine, enemies));
    }
}
