/*
 * Chooses a skill's target ships from two fleets. Filter first drops null and dead ships. It then
 * picks one enemy focus: the caster's own target if that ship is still among the live enemies,
 * otherwise the first live enemy. Finally it builds the result by target type, with row and column
 * cases comparing posInTeam using modulo and division by 3. FilterShipType can then narrow any
 * list to one ship type.
 */
using System.Collections.Generic;

/// <summary>
/// Picks a skill's targets. A fleet stands in two rows: slots 0-2 in front, 3-4 behind; a column is
/// the slot number modulo 3.
/// </summary>
public class TargetFilterManager
{
    private static TargetFilterManager instance;

    public static TargetFilterManager GetInstance()
    {
        if (instance == null)
            instance = new TargetFilterManager();
        return instance;
    }

    public List<AbsWarship> Filter(TargetFilterType type, AbsWarship myShip, List<AbsWarship> myList, List<AbsWarship> enemyList)
    {
        // Alive never returns null, so a null fleet list gives an empty result for every type
        // except Self.
        List<AbsWarship> mine = Alive(myList);
        List<AbsWarship> enemies = Alive(enemyList);
        List<AbsWarship> result = new List<AbsWarship>();
        AbsWarship enemyOne = PickEnemy(myShip, enemies);
        // A type that is not listed here falls through and returns an empty list.
        switch (type)
        {
            case TargetFilterType.Self:
                result.Add(myShip);
                break;
            case TargetFilterType.SelfOne:
                AbsWarship weakest = Extreme(mine, true);
                if (weakest != null)
                    result.Add(weakest);
                break;
            case TargetFilterType.SelfAll:
                result.AddRange(mine);
                break;
            case TargetFilterType.EnemyOne:
                if (enemyOne != null)
                    result.Add(enemyOne);
                break;
            case TargetFilterType.EnemyAll:
                result.AddRange(enemies);
                break;
            case TargetFilterType.EnemyHorizontal:
                if (enemyOne != null)
                    result = enemies.FindAll(s => s.posInTeam % 3 == enemyOne.posInTeam % 3);
                break;
            case TargetFilterType.EnemyVertical:
                if (enemyOne != null)
                    result = enemies.FindAll(s => s.posInTeam / 3 == enemyOne.posInTeam / 3);
                break;
            case TargetFilterType.SelfHorizontal:
                // The caster is included only when it is alive, because mine holds live ships
                // only.
                result = mine.FindAll(s => s.posInTeam % 3 == myShip.posInTeam % 3);
                break;
            case TargetFilterType.SelfVertical:
                result = mine.FindAll(s => s.posInTeam / 3 == myShip.posInTeam / 3);
                break;
            case TargetFilterType.EnemyHpLeast:
            case TargetFilterType.EnemyHpMost:
                AbsWarship pick = Extreme(enemies, type == TargetFilterType.EnemyHpLeast);
                if (pick != null)
                    result.Add(pick);
                break;
        }
        return result;
    }

    /// <summary>
    /// Keeps the ships of the skill's ship type (0: any type).
    /// </summary>
    public List<AbsWarship> FilterShipType(byte shipType, List<AbsWarship> list)
    {
        // With type 0 the same list instance is returned, not a filtered copy.
        if (shipType == 0)
            return list;
        return list.FindAll(s => s.GetWarshipInfo() != null && (byte)s.GetWarshipInfo().typeId == shipType);
    }

    private static List<AbsWarship> Alive(List<AbsWarship> list)
    {
        return list == null ? new List<AbsWarship>() : list.FindAll(s => s != null && !s.isDead);
    }

    // The ship's own target when it has one among the enemies, else the first enemy.
    private static AbsWarship PickEnemy(AbsWarship myShip, List<AbsWarship> enemies)
    {
        // The stored target counts only if it is one of the live enemies passed in; otherwise the
        // first enemy is used.
        if (myShip != null && myShip.warShip != null && myShip.warShip.hitTarget != null && enemies.Contains(myShip.warShip.hitTarget.shipData))
            return myShip.warShip.hitTarget.shipData;
        return enemies.Count > 0 ? enemies[0] : null;
    }

    private static AbsWarship Extreme(List<AbsWarship> list, bool least)
    {
        AbsWarship pick = null;
        foreach (AbsWarship s in list)
        {
            // The comparisons are strict, so the earliest ship wins a tie. With hp 50, 30, 30 and
            // least set, the second ship is chosen.
            if (pick == null || (least ? s.GetFightProperty().hp < pick.GetFightProperty().hp : s.GetFightProperty().hp > pick.GetFightProperty().hp))
                pick = s;
        }
        return pick;
    }
}
