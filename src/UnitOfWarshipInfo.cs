/// <summary>
/// How many units of one type a warship carries, and their unit table row.
/// </summary>
public class UnitOfWarshipInfo
{
    public UnitType type;
    public int num;
    public int unitInfoId;
}
