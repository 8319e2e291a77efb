/// <summary>
/// One military rank: its level and its name.
/// </summary>
public class MilitaryRankInfo
{
    public int id;
    public string militaryName;
}
