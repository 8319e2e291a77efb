/*
 * Loads two XML tables into static dictionaries, one keyed by spell id and one by level. Read is a
 * coroutine started through GameManager, and it must finish before GetInfo or GetSkillUpInfo can
 * find anything. ReRead simply runs Read again.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spells by id and the captain skill level-up costs by level.
/// </summary>
public class SpellPool : IDatabase
{
    private static Dictionary<int, SpellInfo> spellTable = new Dictionary<int, SpellInfo>();
    private static Dictionary<int, SpellUpInfo> upTable = new Dictionary<int, SpellUpInfo>();

    public override IEnumerator Read()
    {
        // Both tables are cleared first so that a reread drops rows missing from the new data.
        // Until the matching loop refills a table, lookups in it return null.
        spellTable.Clear();
        upTable.Clear();
        SpellInfo info = new SpellInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/spell"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            info = (SpellInfo)obj;
            // A repeated id overwrites the earlier row, so the last row wins.
            spellTable[info.id] = info;
        }
        SpellUpInfo up = new SpellUpInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(up, "Data/spellUp"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            up = (SpellUpInfo)obj;
            upTable[up.level] = up;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static SpellInfo GetInfo(int id)
    {
        SpellInfo info;
        // An unknown id or level leaves info at its default, so both getters return null instead
        // of throwing.
        spellTable.TryGetValue(id, out info);
        return info;
    }

    public static SpellUpInfo GetSkillUpInfo(int level)
    {
        SpellUpInfo info;
        upTable.TryGetValue(level, out info);
        return info;
    }
}
