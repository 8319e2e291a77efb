/*
 * Fills two static tables from XML: sailor rows keyed by infoId, and opening-level rows keyed by
 * sailor position. Read loads them one after the other. The getters search these tables either by
 * key or by a linear scan over all sailors that compares quality, post type and level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SailorPool : IDatabase
{
    static Dictionary<ushort, SailorInfo> sailorInfoTable = new Dictionary<ushort, SailorInfo>();
    static Dictionary<byte, SailorOpenLvInfo> OpenTable = new Dictionary<byte, SailorOpenLvInfo>();

    public override IEnumerator Read()
    {
        OpenTable.Clear();
        sailorInfoTable.Clear();

        SailorInfo sailorInfo = new SailorInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(sailorInfo, "Data/sailor"));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            sailorInfo = (SailorInfo)obj;
            sailorInfoTable.Add(sailorInfo.infoId, sailorInfo);
        }

        // This load starts only after every sailor row has been stored. data is then reassigned
        // from alList for the position rows, and a repeated position makes Add throw.
        SailorOpenLvInfo openInfo = new SailorOpenLvInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(openInfo, "Data/sailorOpenLv"));
        data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            openInfo = (SailorOpenLvInfo)obj;
            OpenTable.Add(openInfo.sailorPosition, openInfo);
        }
    }

    public override IEnumerator ReRead()
    {
        // Read is awaited, so a caller yielding on ReRead resumes only once the tables
        // are filled.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static SailorInfo GetSailorInfo(ushort infoId)
    {
        if (sailorInfoTable.ContainsKey(infoId))
        {
            return sailorInfoTable[infoId];
        }

        return null;
    }
    /// <summary>
    /// Scans the sailors and returns the first one that matches all three values. Dictionary
    /// enumeration order is not defined, so if several rows match, which one is returned is not
    /// fixed.
    /// </summary>
    public static SailorInfo GetSailorInfo(byte quality, byte postType, byte level)
    {
        foreach (SailorInfo item in sailorInfoTable.Values)
        {
            if (quality == item.quality && postType == item.tinyTypeId && level == item.level)
            {
                return item;
            }
        }

        return null;
    }
    public static List<SailorInfo> GetSailorInfoList(byte postType, byte quality, byte level)
    {
        List<SailorInfo> temp = new List<SailorInfo>();
        foreach (SailorInfo item in sailorInfoTable.Values)
        {
            // Here level is an upper bound, unlike in the single-row lookup. With level 3, this
            // collects the matching sailors at level 3 or below.
            if (postType == item.tinyTypeId && quality == item.quality && item.level <= level)
            {
                temp.Add(item);
            }
        }
        return temp;
    }
    public static SailorOpenLvInfo GetOpenInfo(byte pos)
    {
        if (OpenTable.ContainsKey(pos))
        {
            return OpenTable[pos];
        }
        // A missing position is logged as an error and null is still returned, so callers must
        // handle null.
        Debug.LogError("Can't find this pos Info");
        return null;
    }
}
