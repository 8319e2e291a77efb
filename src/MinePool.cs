/*
 * Loads the mine building table from the XML data into a static dictionary keyed by id, and
 * answers lookups on it. Read must finish before GetInfo or GetMaxInfo run, since both only read
 * the dictionary that Read fills. GetInstance hands out one shared object, and the table is static
 * as well.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MinePool : IDatabase
{
    private static MinePool Instance;
    
    /// <summary>
    /// Static, so it is shared however many MinePool objects exist; a repeated id in the data makes
    /// Add throw during Read.
    /// </summary>
    private static Dictionary<int, MineInfo> tableInfo = new Dictionary<int, MineInfo>();

    public static MinePool GetInstance()
    {
        if (Instance == null)
        {
            Instance = new MinePool();
        }
        return Instance;
    }


    public override IEnumerator Read()
    {
        // Clearing first lets ReRead run Read again without duplicate-key failures.
        tableInfo.Clear();
        MineInfo info = new MineInfo();

        // After the wait, the parsed rows are taken from XmlHelper's alList.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/" + "mineBuilding"));
        List<object> datas = XmlHelper.GetInstance().alList;

        foreach (object data in datas)
        {
            info = (MineInfo)data;

            // Both '$' lists are parsed only when both fields are present; otherwise the two need
            // lists stay as the row left them.
            if (info.upLevelNeedTypeIds != null && info.upLevelNeedLevels!=null)
            {
                info.NeedBuildingIDs = GetIntFromString(info.upLevelNeedTypeIds);
                info.NeedBuildingLv = GetIntFromString(info.upLevelNeedLevels);
            }

            tableInfo.Add(info.id, info);
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public MineInfo GetInfo(int id)
    {
        if (tableInfo.ContainsKey(id))
        {
            return tableInfo[id];
        }
        Debug.LogError("Can't find info with id" + id);
        return null;
    }

    public MineInfo GetMaxInfo(int id)
    {
        // Scans every row of the same type and keeps the highest level. For example, rows of one
        // type at levels 1, 3 and 2 give the level 3 row, and ties keep the row found first.
        var inFo = GetInfo(id);
        var maxInfo = inFo;
        foreach (MineInfo value in tableInfo.Values)
        {
            if (value.type == inFo.type && maxInfo.level < value.level)
            {
                maxInfo = value;
            }
        }
        return maxInfo;
    }

    public List<int> GetIntFromString(String str)
    {
        List<int> values = new List<int>();
        // For example, "101$102" gives [101, 102]; int.Parse throws on an empty or non-numeric
        // piece.
        string[] strs = str.Split('$');

        for (int i = 0; i < strs.Length; i++)
        {
            int value = int.Parse(strs[i]);
            values.Add(value);
        }
        return values;
    }

}
