/*
 * Loads Data/vip into a static table keyed by VIP level id. GetInfo returns null for an unknown
 * level or before Read finishes, and ReRead reloads the table.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Data/vip: per VIP level the recharge total it needs and its benefits.
/// </summary>
public class VipPool : IDatabase
{
    public class Info
    {
        public int id;
        public int money;
        public string des = string.Empty;
    }

    private static Dictionary<int, Info> table = new Dictionary<int, Info>();

    public override IEnumerator Read()
    {
        // Clearing first drops levels that are missing from a reload.
        table.Clear();
        Info info = new Info();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/vip"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            info = (Info)obj;
            // A repeated id keeps the last row.
            table[info.id] = info;
        }
    }

    public static Info GetInfo(int id)
    {
        Info info;
        table.TryGetValue(id, out info);
        return info;
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
}
