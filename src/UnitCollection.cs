using System.Collections.Generic;

/// <summary>
/// The units (guns, tower, boiler, radar, island) of one warship, made from its WarshipInfo unit
/// rows: num units a type, with ids 1..num.
/// </summary>
public class UnitCollection
{
    private Player player;
    private AbsWarship warship;
    private Dictionary<UnitType, List<UnitDecorator>> unitTable = new Dictionary<UnitType, List<UnitDecorator>>();

    public UnitCollection(Player oPlayer)
    {
        player = oPlayer;
    }

    public void Init(Player oPlayer, AbsWarship oWarship)
    {
        player = oPlayer;
        warship = oWarship;
    }

    public void BuildUnit()
    {
        unitTable.Clear();
        foreach (UnitOfWarshipInfo info in warship.warshipInfo.GetUnitOfWarshipInfo())
        {
            List<UnitDecorator> list = new List<UnitDecorator>();
            for (int i = 1; i <= info.num; i++)
            {
                UnitDecorator unit = NewUnit(info.type);
                unit.id = i;
                unit.type = info.type;
                list.Add(unit);
            }
            unitTable[info.type] = list;
        }
    }

    private UnitDecorator NewUnit(UnitType type)
    {
        WarshipComponent component = new WarshipComponent(warship);
        if (type == UnitType.WARSHIPISLAND)
        {
            return new WarshipIslandDecorator(component);
        }
        return new UnitDecorator(component);
    }

    /// <summary>
    /// Units of a ship with no server data (enemies, NPCs): the table's unit info, full hp, idle.
    /// </summary>
    public void InitDefaultUnit()
    {
        foreach (KeyValuePair<UnitType, List<UnitDecorator>> pair in unitTable)
        {
            UnitOfWarshipInfo info = warship.warshipInfo.GetUnitOfWarshipInfoByType(pair.Key);
            foreach (UnitDecorator unit in pair.Value)
            {
                unit.unitInfoId = info.unitInfoId;
                unit.SetUnitState(UnitState.NORMAL);
                unit.ReSetHp();
            }
        }
    }

    public void InitUnit(UnitType type, int unitInfoId, int id, UnitState state, int currentHp)
    {
        UnitDecorator unit = GetUnit(type, id);
        if (unit == null)
        {
            return;
        }
        unit.unitInfoId = unitInfoId;
        unit.SetUnitState(state);
        unit.hp = currentHp;
    }

    public UnitDecorator GetUnit(UnitType type, int id)
    {
        List<UnitDecorator> list;
        if (unitTable.TryGetValue(type, out list))
        {
            return list.Find(u => u.id == id);
        }
        return null;
    }

    public List<UnitDecorator> GetUnitList(UnitType type)
    {
        List<UnitDecorator> list;
        unitTable.TryGetValue(type, out list);
        return list ?? new List<UnitDecorator>();
    }

    /// <summary>
    /// Every unit of the type is upgraded together; timeBegin is the seconds left.
    /// </summary>
    public void StartLevelUp(UnitType type, int timeBegin)
    {
        foreach (UnitDecorator unit in GetUnitList(type))
        {
            unit.StartLevelUp(timeBegin);
        }
    }
}
