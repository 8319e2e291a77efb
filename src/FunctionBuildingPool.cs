/*
 * Loads function-building rows from "Data/functionBuilding" into a static table keyed by id.
 * Upgrade requirements given as '$'-separated strings are turned into lists of building ids and
 * levels. GetInfo logs and returns null for an unknown id. GetMaxInfo finds the highest-level row
 * of the same building type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FunctionBuildingPool : IDatabase
{
    private static Dictionary<int, FunctionConstructionInfo> tableInfo = new Dictionary<int, FunctionConstructionInfo>();

    public override IEnumerator Read()
    {
        tableInfo.Clear();

        FunctionConstructionInfo newObj = new FunctionConstructionInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/functionBuilding"));
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (object obj in datas)
        {
            newObj = (FunctionConstructionInfo)obj;
            // Both strings must be present, or neither requirement list is filled. The two lists
            // are paired by position.
            if (newObj.upLevelNeedTypeIds != null && newObj.upLevelNeedLevels != null)
            {
                newObj.NeedBuildingIDs = GetIntFromString(newObj.upLevelNeedTypeIds);
                newObj.NeedBuildingLv = GetIntFromString(newObj.upLevelNeedLevels);
            }
            tableInfo.Add(newObj.id, newObj);
        }
        yield break;
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static FunctionConstructionInfo GetInfo(int id)
    {
        if (tableInfo.ContainsKey(id))
        {
            return tableInfo[id];
        }
        Debug.LogError("Can't find info with id" + id);
        return null;
    }

    /// <summary>
    /// Splits on '$' and parses each part, so "3$5" gives [3, 5]. An empty string or an empty part
    /// makes int.Parse throw.
    /// </summary>
    public List<int> GetIntFromString(string str)
    {
        List<int> list = new List<int>();
        string[] strArr = str.Split('$');
        for (int i = 0; i < strArr.Length; i++)
        {
            int num = int.Parse(strArr[i]);
            list.Add(num);
        }
        return list;
    }

    /// <summary>
    /// The id must be in the table. Comparing all rows of the same type, it keeps the one with the
    /// highest level, and on a tie the first one found stays, because the test is strict.
    /// </summary>
    public static FunctionConstructionInfo GetMaxInfo(int id)
    {
        FunctionConstructionInfo info = GetInfo(id);
        FunctionConstructionInfo maxInfo = info;
        foreach(FunctionConstructionInfo Functioninfo in tableInfo.Values)
        {
            if (Functioninfo.type == info.type && maxInfo.level < Functioninfo.level)
            {
                maxInfo = Functioninfo;
            }
        }

        return maxInfo;
    }
}
