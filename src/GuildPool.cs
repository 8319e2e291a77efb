using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Guild levels, guild limits (1: gold to found one, 2: player level to found one) and the
/// contribution steps per currency type.
/// </summary>
public class GuildPool : IDatabase
{
    private static Dictionary<int, GuildInfo> guildTable = new Dictionary<int, GuildInfo>();
    private static Dictionary<int, GuildLimitInfo> limitTable = new Dictionary<int, GuildLimitInfo>();
    private static List<ContributionInfo> conList = new List<ContributionInfo>();

    public override IEnumerator Read()
    {
        guildTable.Clear();
        limitTable.Clear();
        conList.Clear();
        GuildInfo info = new GuildInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/guild"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            info = (GuildInfo)obj;
            guildTable[info.id] = info;
        }
        GuildLimitInfo limit = new GuildLimitInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(limit, "Data/guildLimit"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            limit = (GuildLimitInfo)obj;
            limitTable[limit.id] = limit;
        }
        ContributionInfo con = new ContributionInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(con, "Data/guildContribution"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            conList.Add((ContributionInfo)obj);
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static GuildInfo GetInfo(int id)
    {
        GuildInfo info;
        guildTable.TryGetValue(id, out info);
        return info;
    }

    public static GuildLimitInfo GetLimitInfo(int id)
    {
        GuildLimitInfo info;
        limitTable.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// The step of the given currency type at the given time (1 = first), or null past the last.
    /// </summary>
    public static ContributionInfo GetConInfo(byte type, int time)
    {
        foreach (ContributionInfo info in conList)
        {
            if (info.type == type && info.time == time)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// The first step of each currency type, one entry a type.
    /// </summary>
    public static List<ContributionInfo> GetConInfoList()
    {
        List<ContributionInfo> list = new List<ContributionInfo>();
        foreach (ContributionInfo info in conList)
        {
            if (info.time == 1)
            {
                list.Add(info);
            }
        }
        return list;
    }
}
