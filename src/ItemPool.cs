/*
 * Loads the backpack item table from "Data/backpack" through XmlHelper and keeps each row in one
 * static dictionary keyed by id, shared by all instances. While loading, each row's "$"-separated
 * strings are turned into int lists, so lookups never have to parse. Read runs as a coroutine and
 * must finish before the static lookups can find anything. ReRead runs Read again, which empties
 * the table first. An unknown id gives null.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The backpack item table, by id.
/// </summary>
public class ItemPool : IDatabase
{
    private static Dictionary<int, BackpackInfo> tableInfo = new Dictionary<int, BackpackInfo>();

    public override IEnumerator Read()
    {
        // Emptied first, so a ReRead does not keep rows that are no longer in the data.
        tableInfo.Clear();
        // This instance only tells XmlHelper which row type to read into; the variable is then
        // reused for each row that was read.
        BackpackInfo info = new BackpackInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/backpack"));
        // alList is read only after the coroutine above has finished filling it.
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            info = (BackpackInfo)obj;
            // "2001$2002" with "3$1": three of 2001 and one of 2002 make this item.
            info.composeGoodsIdList = ParseList(info.composeGoodsIds);
            info.composeGoodsNumList = ParseList(info.composeGoodsNums);
            info.GuankaIds = ParseList(info.guankaId);
            // A repeated id overwrites the earlier row.
            tableInfo[info.id] = info;
        }
    }

    /// <summary>
    /// Splits on '$' and keeps only the pieces that parse as ints, so "2001$2002" gives [2001,
    /// 2002] and "3$$x" gives [3]. A null or empty string gives an empty list, never null, which
    /// lets GetComposeItemId call Contains on any row.
    /// </summary>
    private static List<int> ParseList(string str)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(str))
        {
            return list;
        }
        foreach (string s in str.Split('$'))
        {
            int v;
            if (int.TryParse(s, out v))
            {
                list.Add(v);
            }
        }
        return list;
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static BackpackInfo GetBackPackInfo(int id)
    {
        BackpackInfo info;
        // On a miss, TryGetValue leaves info null, and null is what the caller gets.
        tableInfo.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// The item that the given item is composed into, or null when it makes nothing.
    /// </summary>
    public static BackpackInfo GetComposeItemId(int id)
    {
        // A linear scan over every row that returns the first match. When several rows list the
        // same ingredient, the one the dictionary enumerates first wins.
        foreach (BackpackInfo info in tableInfo.Values)
        {
            if (info.composeGoodsIdList.Contains(id))
            {
                return info;
            }
        }
        return null;
    }
}
