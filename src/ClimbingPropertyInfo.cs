/// <summary>
/// A row of Data/climbingPropertyRatio: the property ratios enemies get on tower level lv.
/// </summary>
public class ClimbingPropertyInfo
{
    public ushort lv;
    public FightPropertyTable fightPropertyTable;

    public void SetFightPropertyTable(FightPropertyTable table)
    {
        fightPropertyTable = table;
    }
}
