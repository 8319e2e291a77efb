/*
 * Loads item rows from "Data/item" into a static table keyed by id and answers lookups from it.
 * GetInfo returns null until Read or ReRead has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropPool : IDatabase
{
    private static Dictionary<int, PropInfo> tableInfo = new Dictionary<int, PropInfo>();

    public override IEnumerator Read()
    {
        tableInfo.Clear();

        PropInfo tmpObj = new PropInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(tmpObj, "Data/item"));
        // Rows are taken from the helper's alList right after the load coroutine resumes. A
        // repeated id makes Dictionary.Add throw, which ends the loop.
        List<object> datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            tmpObj = (PropInfo)datas[i];
            tableInfo.Add(tmpObj.id, tmpObj);
        }
    }

    public static PropInfo GetInfo(int propId)
    {
        if (tableInfo.ContainsKey(propId))
        {
            return tableInfo[propId];
        }

        return null;
    }

    public override IEnumerator ReRead()
    {
        tableInfo.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
}
