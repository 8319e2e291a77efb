/*
 * Loads two static tables in sequence: medal rows from Data/shouxun keyed by id, and box
 * explanation rows from Data/cartonAward grouped by type. The second load starts only after the
 * first has finished. Each load takes its rows from the helper's alList after its yield. Both
 * lookups return null when the key is absent.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class AwardMedalsPool : IDatabase
{
    private static Dictionary<ushort, AwardMedalsInfo> awardMedalsInfoTable = new Dictionary<ushort, AwardMedalsInfo>();
    private static Dictionary<byte, List<BoxExplainInfo>> ExplainTable = new Dictionary<byte, List<BoxExplainInfo>>();
    public override IEnumerator Read()
    {
        awardMedalsInfoTable.Clear();
        AwardMedalsInfo newObj = new AwardMedalsInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/shouxun"));

        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            newObj = (AwardMedalsInfo)obj;
            // The id is narrowed to ushort. If the field is wider, only the low 16 bits are kept,
            // so 65537 would become 1. A repeated key throws ArgumentException.
            awardMedalsInfoTable.Add((ushort)newObj.id, newObj);
        }

        // This table is cleared only once the medal table has been filled, so its old contents
        // stay readable until then.
        ExplainTable.Clear();
        BoxExplainInfo bo = new BoxExplainInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(bo, "Data/cartonAward"));
        data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            bo = (BoxExplainInfo)obj;
            // The first row of a type creates that type's list. Later rows of the same type are
            // appended in file order, so "type 2, type 2, type 5" gives two lists, of sizes 2 and
            // 1.
            if (!ExplainTable.ContainsKey(bo.type))
            {
                List<BoxExplainInfo> go = new List<BoxExplainInfo>();
                go.Add(bo);
                ExplainTable.Add(bo.type, go);
            }
            else
            {
                ExplainTable[bo.type].Add(bo);
            }
        }
    }

    /// <summary>
    /// Waits for Read, so this ends once the tables are refilled.
    /// </summary>
    public override IEnumerator ReRead()
    {
        // No clearing is needed here because Read clears both tables itself.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
    public static AwardMedalsInfo GetAwardMedalsInfo(ushort id)
    {
        if (awardMedalsInfoTable.ContainsKey(id))
        {
            return awardMedalsInfoTable[id];
        }

        return null;
    }

    public static List<BoxExplainInfo> GetExplainInfoList(byte Type)
    {
        if (ExplainTable.ContainsKey(Type))
        {
            // Returns the stored list, so changes made by a caller alter the table.
            return ExplainTable[Type];
        }
        return null;
    }
}
