/*
 * Loads the rank table from "Data/militaryRank" into a static dictionary keyed by id. Read empties
 * the table first, and ReRead simply runs Read again. A missing level gives null, and
 * MilitaryRankPanel relies on that to treat the top rank as having no next rank.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Military ranks by rank level.
/// </summary>
public class MilitaryRankPool : IDatabase
{
    private static Dictionary<int, MilitaryRankInfo> table = new Dictionary<int, MilitaryRankInfo>();

    public override IEnumerator Read()
    {
        table.Clear();
        MilitaryRankInfo info = new MilitaryRankInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/militaryRank"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            info = (MilitaryRankInfo)obj;
            // A repeated id overwrites the earlier row.
            table[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static MilitaryRankInfo GetMilitaryRankInfo(int rankLv)
    {
        MilitaryRankInfo info;
        // On a miss, TryGetValue leaves info null.
        table.TryGetValue(rankLv, out info);
        return info;
    }
}
