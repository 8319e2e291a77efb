/// <summary>
/// How the guild's defence has fared in the guild war.
/// </summary>
public class GuildWarGDefenseRecord
{
    public int defenseWinCount;
    public int defenseLoseCount;
    public int lostScore;
}
