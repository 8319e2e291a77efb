/// <summary>
/// A player (or NPC) of a union in the cross-nation war. Names come as "server.name" and
/// "server.union"; hpPercent is in hundredths of a percent, 10000 being full.
/// </summary>
public class CrossNationUnionPlayer
{
    public string playerId = string.Empty;
    public string playerName = string.Empty;
    public string playerUnionId = string.Empty;
    public string playerUnionName = string.Empty;
    public byte playerUnionDuty;
    public byte nationId;
    public int fightPower;
    public int hpPercent = 10000;
    public bool isNPC;
    public bool isDead;
    public bool isProtecting;

    public NationInfo nationInfo
    {
        get { return NationPool.GetNationInfo(nationId); }
    }

    public string PlayerName
    {
        get { return AfterDot(playerName); }
    }

    public string ServerName
    {
        get
        {
            int i = playerName.IndexOf('.');
            return i < 0 ? string.Empty : playerName.Substring(0, i);
        }
    }

    public string UnionName
    {
        get { return AfterDot(playerUnionName); }
    }

    /// <summary>
    /// The union id ends with the guild id after its last dot.
    /// </summary>
    public bool IsSelfUnion
    {
        get
        {
            GuildController gc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
            if (gc == null || gc.MyGuild == null || isNPC)
            {
                return false;
            }
            string[] idArr = playerUnionId.Split('.');
            int id = 0;
            int.TryParse(idArr[idArr.Length - 1], out id);
            return id == gc.MyGuild.id;
        }
    }

    private static string AfterDot(string s)
    {
        int i = s.IndexOf('.');
        return i < 0 ? s : s.Substring(i + 1);
    }
}
