/*
 * Loads the online reward table into a static dictionary keyed by id, and each row builds its own
 * reward data as it is stored. Lookups by id return null for unknown ids. The whole dictionary can
 * also be handed out directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 持续登陆奖励数据池
/// </summary>
public class PersistTimePool : IDatabase
{
    /// <summary>
    /// 奖励数据表
    /// </summary>
     static Dictionary<int, LineRewardInfo> persistTimePoolTable = new Dictionary<int, LineRewardInfo>();

    /// <summary>
    /// 读表
    /// </summary>
    public override IEnumerator Read()
    {
        persistTimePoolTable.Clear();
        LineRewardInfo info = new LineRewardInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/" + "onlineReward"));
        List<object> datas = XmlHelper.GetInstance().alList;

        foreach (object data in datas)
        {
            info = (LineRewardInfo)data;
            // addRewardData runs before a row is stored, so every row in the table already has its
            // reward data built.
            info.addRewardData();
            // A repeated id makes Add throw and stops the load.
            persistTimePoolTable.Add(info.id, info);
        }
    }

    /// <summary>
    /// 获取当前的persistTimePoolTable
    /// </summary>
    /// <returns></returns>
    public static Dictionary<int, LineRewardInfo> GetPersistTimePoolTable()
    {
        // Returns the static dictionary itself, not a copy, so all callers share it and see later
        // reloads.
        return persistTimePoolTable;
    }

    public static int GetPersistTimePoolTableCount()
    {
        return persistTimePoolTable.Count;
    }
    /// <summary>
    /// 通过id获取奖励信息
    /// </summary>
    /// <param name="id">传入id</param>
    /// <returns>返回该id对应的奖励信息</returns>
    public static LineRewardInfo GetlineRewardInfo(int id)
    {
        if (persistTimePoolTable.ContainsKey(id))
        {
            return persistTimePoolTable[id];
        }
        return null;
    }

    /// <summary>
    /// 重载表
    /// </summary>
    public override IEnumerator ReRead()
    {
        // Read clears the table first, so a reload replaces the rows instead of adding to them.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
}
