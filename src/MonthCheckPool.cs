/*
 * Loads the monthly check-in rows from Data/monthCheck, groups them by monthId into one
 * MonthCheckInfo each in a static table, and sorts each month's rows by day. Read is a coroutine:
 * it empties the table, waits for XmlHelper to fill alList, and then walks that list. GetInfo
 * reads the table afterwards.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reads Data/monthCheck into one MonthCheckInfo per month, its days in order.
/// </summary>
public class MonthCheckPool : IDatabase
{
    private static Dictionary<byte, MonthCheckInfo> monthTable = new Dictionary<byte, MonthCheckInfo>();

    public override IEnumerator Read()
    {
        // The table is static, so clearing it first stops a ReRead from appending a second copy of
        // every row.
        monthTable.Clear();
        MonthCheckData data = new MonthCheckData();
        // alList is read only after this yield, once the load coroutine has finished.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(data, "Data/monthCheck"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            data = (MonthCheckData)obj;
            MonthCheckInfo info;
            // The first row of a month creates its MonthCheckInfo; later rows of that month are
            // appended to it.
            if (!monthTable.TryGetValue(data.monthId, out info))
            {
                info = new MonthCheckInfo();
                info.monthId = data.monthId;
                monthTable.Add(data.monthId, info);
            }
            info.DataList.Add(data);
        }
        foreach (MonthCheckInfo info in monthTable.Values)
        {
            // Sorting after every row is in means file order does not matter; for example, rows
            // for days 3, 1 and 2 end up as 1, 2, 3.
            info.DataList.Sort((a, b) => a.day.CompareTo(b.day));
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static MonthCheckInfo GetInfo(byte monthId)
    {
        MonthCheckInfo info;
        // An unloaded month leaves info at its default, so callers get null.
        monthTable.TryGetValue(monthId, out info);
        return info;
    }
}
