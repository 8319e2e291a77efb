/*
 * Reads Data/unit twice, once as UnitInfo rows and once as FightPropertyTable rows. It pairs the
 * two by position into a static table keyed by id, which GetUnitInfo serves to callers such as
 * UnitDecorator.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Warship units (guns, towers, boilers, radars) by unit info id, with their fight values.
/// </summary>
public class UnitPool : IDatabase
{
    private static Dictionary<int, UnitInfo> table = new Dictionary<int, UnitInfo>();

    public override IEnumerator Read()
    {
        table.Clear();
        UnitInfo info = new UnitInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/unit"));
        // Copied so that the second read into the helper's shared alList cannot change these rows.
        List<object> infos = new List<object>(XmlHelper.GetInstance().alList);
        // The same rows carry the unit's own fight values.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new FightPropertyTable(), "Data/unit"));
        List<object> props = XmlHelper.GetInstance().alList;
        for (int i = 0; i < infos.Count; i++)
        {
            info = (UnitInfo)infos[i];
            // Rows are paired by index, so the fourth unit gets the fourth property entry. A unit
            // with no matching entry gets an empty table rather than null.
            info.myselfFightPropertyTable = i < props.Count ? (FightPropertyTable)props[i] : new FightPropertyTable();
            table[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static UnitInfo GetUnitInfo(int id)
    {
        UnitInfo info;
        table.TryGetValue(id, out info);
        return info;
    }
}
