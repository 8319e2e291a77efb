/*
 * Loads share mission rows from XML into a static id-keyed table and serves lookups from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareMissionInfo
{
    public int id;
    public string name;
    public int typeid;
    public int times;  
}

public class ShareMissionPool : IDatabase
{
    private static Dictionary<int, ShareMissionInfo> tableInfo = new Dictionary<int, ShareMissionInfo>();
    public override IEnumerator Read()
    {
        tableInfo.Clear();
        ShareMissionInfo shareinfo = new ShareMissionInfo();
        // The template instance tells XmlHelper which type to fill; the results are read from its
        // alList after the coroutine finishes.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(shareinfo, "Data/shareMisson"));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            shareinfo = (ShareMissionInfo)obj;
            // Dictionary.Add throws on a repeated id, which ends the load.
            tableInfo.Add(shareinfo.id, shareinfo);
        }
    }

    public override IEnumerator ReRead()
    {
        if (tableInfo != null)
        {
            tableInfo.Clear();
        }

        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// An unknown id logs an error and returns null rather than throwing.
    /// </summary>
    public static ShareMissionInfo getInfo(int id)
    {
        if (tableInfo.ContainsKey(id))
        {
            return tableInfo[id];
        }
        else
        {
            Debug.LogError(" Can`t find activeRrewardID" + id);
            return null;
        }
    }
}
