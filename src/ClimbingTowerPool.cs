/*
 * Loads three climbing-tower tables one after another. These are robot NPCs from
 * "Data/climbingRobot" keyed by robotId, property ratios from "Data/climbingPropertyRatio" keyed
 * by level, and rank awards keyed by id. Each table is copied out of XmlHelper's alList as soon as
 * its own load finishes and before the next load starts. The getters return null for keys that
 * were not loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClimbingTowerPool : IDatabase
{
    private static Dictionary<ushort, ClimbingTowerInfo> climbingTowerTable = new Dictionary<ushort, ClimbingTowerInfo>();
    private static Dictionary<ushort, ClimbingPropertyInfo> climbingPropertyTable = new Dictionary<ushort, ClimbingPropertyInfo>();
    private static Dictionary<int ,ClimbingRankAwardInfo> climbingRankAwardTable = new Dictionary<int, ClimbingRankAwardInfo>();

    public override IEnumerator Read()
    {
        // The rank-award table is cleared separately, inside InitClimbingRankAward.
        climbingPropertyTable.Clear();
        climbingTowerTable.Clear();

        //读取随机NPC表格
        ClimbingTowerInfo climbInfo = new ClimbingTowerInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(climbInfo, "Data/climbingRobot"));     
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            climbInfo = (ClimbingTowerInfo)obj;
            string[] strIds = climbInfo.robotShipIds.Split('$');
            for (int i = 0; i < strIds.Length; ++i)
            {
                // An empty robotShipIds or a trailing '$' produces an empty entry, and
                // ushort.Parse then throws, ending the load.
                climbInfo.AddShipId(ushort.Parse(strIds[i]));
            }
            climbingTowerTable.Add(climbInfo.robotId, climbInfo);
        }

        //读取属性比例表格
        ClimbingPropertyInfo climbPropertyInfo = new ClimbingPropertyInfo();
        FightPropertyTable table = new FightPropertyTable();
        // The property rows are read together with a FightPropertyTable, and the name
        // "SetFightPropertyTable" is passed to XmlHelper along with it.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getRelationContents(climbPropertyInfo, table, "SetFightPropertyTable", "Data/climbingPropertyRatio"));    
        List<object>  data2 = XmlHelper.GetInstance().alList;
        foreach (object obj in data2)
        {
            climbPropertyInfo = (ClimbingPropertyInfo)obj;
            // Keyed by level; a repeated level makes Add throw.
            climbingPropertyTable.Add(climbPropertyInfo.lv, climbPropertyInfo);
        }

        //读取爬塔奖励表格
        yield return GameManager.GetInstance().StartCoroutine(InitClimbingRankAward());
    }

    /// <summary>
    /// Public, so the award table can be reloaded alone. It is also the last step of Read.
    /// </summary>
    public IEnumerator InitClimbingRankAward()
    {
        climbingRankAwardTable.Clear();

        ClimbingRankAwardInfo climbingRankAwardInfo = new ClimbingRankAwardInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(climbingRankAwardInfo, "Data/climbingRankAward"));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            climbingRankAwardInfo = (ClimbingRankAwardInfo)obj;
            // Award items are set up on each row before it is stored.
            climbingRankAwardInfo.SetAwardItems();
            climbingRankAwardTable.Add(climbingRankAwardInfo.id, climbingRankAwardInfo);
        }
    }

    public override IEnumerator ReRead()
    {
        // Read is awaited, so the tables are fully loaded when this returns.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ClimbingTowerInfo GetClimbingTowerInfo(ushort robotId)
    {
        if (climbingTowerTable.ContainsKey(robotId))
        {
            return climbingTowerTable[robotId];
        }

        return null;
    }

    public static ClimbingPropertyInfo GetClimbingPropertyInfo(ushort lv)
    {
        if (climbingPropertyTable.ContainsKey(lv))
        {
            return climbingPropertyTable[lv];
        }

        return null;
    }

    public static ClimbingRankAwardInfo GetClimbingRankAwardInfo(int id)
    {
        if (climbingRankAwardTable.ContainsKey(id))
        {
            return climbingRankAwardTable[id];
        }
        return null;
    }

    /// <summary>
    /// A new list is built on each call. Its order follows dictionary enumeration and is not sorted
    /// by id.
    /// </summary>
    public static List<ClimbingRankAwardInfo> GetClimbingRankAwardList()
    {
        List<ClimbingRankAwardInfo> rankAwardInfoList = new List<ClimbingRankAwardInfo>();
        foreach (ClimbingRankAwardInfo rankAwardInfo in climbingRankAwardTable.Values)
        {
            rankAwardInfoList.Add(rankAwardInfo);
        }

        return rankAwardInfoList;
    }
}
