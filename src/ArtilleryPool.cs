/*
 * Builds a static table of cannon-ball entries from Data/cannonBall, keyed by id. The rows come
 * from the helper's relation read, which is given a FightProperty template and the name
 * SetFightProperty. Read waits for that load to finish before it takes the rows from alList.
 * GetInfo returns null for an unknown id.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ArtilleryPool : IDatabase
{
    private static Dictionary<int, ShellData> tableInfo = new Dictionary<int, ShellData>();

    public override IEnumerator Read()
    {
        tableInfo.Clear();
        ShellData newObj = new ShellData();
        FightProperty fightProperty = new FightProperty();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getRelationContents(newObj, fightProperty, "SetFightProperty", "Data/cannonBall"));
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (object data in datas)
        {
            newObj = (ShellData)data;
            // A duplicate id throws ArgumentException and stops the loop.
            tableInfo.Add(newObj.id, newObj);

        }
    }

    /// <summary>
    /// 得到相应信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ShellData GetInfo(int id)
    {
        if (tableInfo.ContainsKey(id))
        {
            return tableInfo[id];
        }

        return null;
    }

    public static Dictionary<int, ShellData> GetTable()
    {
        // This is the live table, so a ReRead clears what callers are holding.
        return tableInfo;
    }

    public override IEnumerator ReRead()
    {
        tableInfo.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
}
