/*
 * Loads two XML tables into static collections shared by every instance: the tips in file order,
 * and the channel rows keyed by the string form of their id. Read clears both tables, then runs
 * each XmlHelper load as a coroutine on GameManager. It copies the shared alList only after that
 * load's yield returns. ReRead repeats Read.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The loading tips and the channel table (by channel code); read first, before the other pools.
/// </summary>
public class PlayerPool : IDatabase
{
    private static List<TipsInfo> tipsList = new List<TipsInfo>();
    private static Dictionary<string, ChannelInfo> channelTable = new Dictionary<string, ChannelInfo>();

    public override IEnumerator Read()
    {
        tipsList.Clear();
        channelTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new TipsInfo(), "Data/tips"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            tipsList.Add((TipsInfo)obj);
        }
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new ChannelInfo(), "Data/channel"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            ChannelInfo info = (ChannelInfo)obj;
            // Indexer assignment, so a repeated id keeps the last row. GetChannelInfoById returns
            // null for a code with no row.
            channelTable[info.id.ToString()] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static List<TipsInfo> GetTipsInfoList()
    {
        return tipsList;
    }

    public static ChannelInfo GetChannelInfoById(string code)
    {
        ChannelInfo info;
        channelTable.TryGetValue(code, out info);
        return info;
    }
}
