/*
 * Loads the resource-stage table and builds two static lookups from it. Stages are grouped by
 * type, and each stage id maps to the enemy ship ids parsed from its text column. The same XML
 * file is read twice through XmlHelper: once as stage info and once as Row, which holds only the
 * ship column. The two result lists are paired by position. Callers must let Read finish before
 * using the static getters, which return empty lists until then.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The resource stages (Data/resourceGuanka) by type (1 buildings, 2 ships, 3 captains), and
/// each stage's enemy warship ids ('$'-joined shipIds).
/// </summary>
public class ResourceGuankaPool : IDatabase
{
    // The enemy ship column, read from the same rows.
    public class Row
    {
        public string shipIds;
    }

    private static Dictionary<int, List<ResourceGuankaInfo>> typeTable = new Dictionary<int, List<ResourceGuankaInfo>>();
    private static Dictionary<int, List<int>> shipTable = new Dictionary<int, List<int>>();

    public override IEnumerator Read()
    {
        // Both tables are cleared first, so ReRead rebuilds them instead of adding duplicates.
        typeTable.Clear();
        shipTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new ResourceGuankaInfo(), "Data/resourceGuanka"));
        // The first read's results are copied into a new list, so they stay apart from whatever
        // alList holds after the second read.
        List<object> infos = new List<object>(XmlHelper.GetInstance().alList);
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new Row(), "Data/resourceGuanka"));
        List<object> rows = XmlHelper.GetInstance().alList;
        // Rows pair with infos by index, and pairing stops at the shorter list.
        for (int i = 0; i < rows.Count && i < infos.Count; i++)
        {
            Row row = (Row)rows[i];
            ResourceGuankaInfo info = (ResourceGuankaInfo)infos[i];
            if (!typeTable.ContainsKey(info.type))
            {
                typeTable[info.type] = new List<ResourceGuankaInfo>();
            }
            // If two rows share an id, both stay in their type list.
            typeTable[info.type].Add(info);
            List<int> ids = new List<int>();
            // A null column counts as empty. "12$34$" gives [12, 34], because the empty piece
            // fails TryParse and is skipped, as is any non-number.
            foreach (string s in (row.shipIds ?? string.Empty).Split('$'))
            {
                int shipId;
                if (int.TryParse(s, out shipId))
                {
                    ids.Add(shipId);
                }
            }
            // If a later row has the same id, its ships replace the earlier list.
            shipTable[info.id] = ids;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// The stages of a type in table order; empty for an unknown type.
    /// </summary>
    public static List<ResourceGuankaInfo> GetInfoForType(int type)
    {
        List<ResourceGuankaInfo> list;
        // An existing type returns the stored list itself, so a caller that changes it changes the
        // table.
        return typeTable.TryGetValue(type, out list) ? list : new List<ResourceGuankaInfo>();
    }

    public static List<int> GetShipIds(int id)
    {
        List<int> ids;
        // Unlike GetInfoForType, this hands back a copy, so callers may change it freely.
        return shipTable.TryGetValue(id, out ids) ? new List<int>(ids) : new List<int>();
    }
}
