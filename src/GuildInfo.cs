/// <summary>
/// A row of the guild table.
/// </summary>
public class GuildInfo
{
    public int id;
    public string name;
    public int level;
    public int maxNumber;
    public int needExp;
}
