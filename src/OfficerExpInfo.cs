/// <summary>
/// One row of Data/captainExp: the exp a captain needs to leave level lv.
/// </summary>
public class OfficerExpInfo
{
    public byte lv;
    public int exp;
}
