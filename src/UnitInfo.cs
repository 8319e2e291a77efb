/// <summary>
/// One row of Data/unit: a unit of a warship (gun, tower, boiler, radar, island) at one level, with
/// its own fight values.
/// </summary>
public class UnitInfo
{
    public int id;
    public string name;
    public UnitType type;
    public int level;
    public int nextId;
    public int levelUpTime;
    public FightPropertyTable myselfFightPropertyTable = new FightPropertyTable();

    public static string GetUnitTypeName(UnitType type)
    {
        switch (type)
        {
            case UnitType.MAINGUN: return "Main gun";
            case UnitType.COMMANDERTOWER: return "Commander tower";
            case UnitType.BOILER: return "Boiler";
            case UnitType.RADAR: return "Radar";
            case UnitType.WARSHIPISLAND: return "Island";
        }
        return type.ToString();
    }
}
