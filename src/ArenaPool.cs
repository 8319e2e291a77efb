/*
 * Builds a static table of arena rank rewards from Data/arenaRankAward, keyed by id. Read waits
 * for XmlHelper to load the rows, reads them from its alList, and calls SetData on each before
 * storing it. GetInfo returns null for an unknown id.
 */
using System.Collections.Generic;
using System.Collections;

public class ArenaPool : IDatabase
{
    private static Dictionary<int, ArenaRewardInfo> InfoTabel = new Dictionary<int, ArenaRewardInfo>();
    public override IEnumerator Read()
    {
        InfoTabel.Clear();
        ArenaRewardInfo newInfo = new ArenaRewardInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newInfo, "Data/arenaRankAward"));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object info in data)
        {
            newInfo = (ArenaRewardInfo)info;
            newInfo.SetData();
            // A duplicate id throws ArgumentException, which ends Read with only the earlier rows
            // stored.
            InfoTabel.Add(newInfo.id, newInfo);
        }
    }
    /// <summary>
    /// Waits for Read, so this returns once the table is refilled.
    /// </summary>
    public override IEnumerator ReRead()
    {
        InfoTabel.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ArenaRewardInfo GetInfo(int id)
    {
        if (InfoTabel.ContainsKey(id))
        {
            return InfoTabel[id];
        }
        return null;
    }
    public static Dictionary<int, ArenaRewardInfo> GetAllInfo()
    {
        // Returns the stored dictionary itself, not a copy, so later reloads and any caller edits
        // show up on both sides.
        return InfoTabel;
    }
}
