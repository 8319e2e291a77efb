/*
 * Loads three static lookup tables from XML (reform entries, warship souls and per-star soul
 * limits) and answers lookups by id or by star and level. Read runs as a coroutine: it fills the
 * reform table, then awaits the soul loader, then the limit loader. Each loader reads XmlHelper's
 * shared alList right after its own load finishes. Each table is cleared when its load starts, so
 * lookups made before or during loading may return null or 0. ReRead repeats the whole sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 从XML加载的模板相关信息
/// </summary>
public class WarshipReformPool : IDatabase
{
    static Dictionary<int, WarshipReformInfo> warshipReformTable = new Dictionary<int, WarshipReformInfo>();
	/// <summary>
	/// 战舰灵魂
	/// </summary>
    static Dictionary<int, WarShipSoulInfo> warShipSoulInfoTable = new Dictionary<int, WarShipSoulInfo>();
	static Dictionary<int, WarshipGhostLimitInfo> warshipGhostLimitInfoTable = new Dictionary<int, WarshipGhostLimitInfo>();
    public override IEnumerator Read()
    {
        warshipReformTable.Clear();
        WarshipReformInfo reformInfo = new WarshipReformInfo();
        // The empty instance tells the XML helper which row type to build. The parsed rows are
        // then taken from its shared alList, which the next load overwrites.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(reformInfo, "Data/warshipReform"));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (WarshipReformInfo info in data)
        {
            // Ids and amounts are parallel '$'-separated lists: "1$3" with "100$5" gives currency
            // 1 costing 100 and currency 3 costing 5. Ids must fit in a byte, and any parse
            // failure throws and stops the load.
            string[] needCurrencyIdList = info.needCurrencyIds.Split('$');
            string[] needCurrencyNumList = info.needCurrencyNums.Split('$');
            for (int i = 0; i < needCurrencyIdList.Length; i++)
            {
                info.AddCurrencyId(byte.Parse(needCurrencyIdList[i]));
                info.AddCurrencyNum(int.Parse(needCurrencyNumList[i]));
            }
            // Add throws on a duplicate id, so every row id in the file must be unique.
            warshipReformTable.Add(info.id, info);
        }
        yield return GameManager.GetInstance().StartCoroutine(ReadWarShipSoul());
        yield return GameManager.GetInstance().StartCoroutine(ReadWarShipSoulLimit());
    }
    public override IEnumerator ReRead()
    {
        // Read is awaited, so callers resume with the tables refilled.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
    //根据ID读取信息
    public static WarshipReformInfo GetWarshipReformInfo(int reformId)
    {
        if(warshipReformTable.ContainsKey(reformId))
        {
            return warshipReformTable[reformId];
        }
        return null;
    }

    /// <summary>
    /// 根据星级和等级获得ID
    /// </summary>
    /// <param name="star"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static int GetReformId(int star, int level)
    {
        // Scans every entry in dictionary order and returns the first one whose star and level
        // both match. It returns 0 when nothing matches.
        foreach (var info in warshipReformTable.Values)
        {
            if (info.warshipStar==star && info.level == level)
            {
                return info.id;
            }
        }
        return 0;
    }
    /// <summary>
    /// 加载战舰灵魂表
    /// </summary>
    /// <returns></returns>
    public IEnumerator ReadWarShipSoul()
    {
        warShipSoulInfoTable.Clear();
        WarShipSoulInfo info = new WarShipSoulInfo();

        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/warshipGhost"));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (WarShipSoulInfo itemInfo in data)
        {
            // Called once per row, before the row is stored.
            itemInfo.SetNeedItemList();
            warShipSoulInfoTable.Add(itemInfo.id, itemInfo);
        }
    }
    /// <summary>
    /// 战舰灵魂表 记录每个星级的最大等级
    /// </summary>
    /// <returns></returns>
    public IEnumerator ReadWarShipSoulLimit()
    {
        warshipGhostLimitInfoTable.Clear();
        WarshipGhostLimitInfo info = new WarshipGhostLimitInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/warshipGhostLimit"));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (WarshipGhostLimitInfo ghostInfo in data)
        {
            // Rows are keyed by id, which GetWarShipSoulLimitInfo receives as its index.
            warshipGhostLimitInfoTable.Add(ghostInfo.id, ghostInfo);

        }
    }
    public static WarShipSoulInfo GetWarShipSoulInfo(int id)
    {
        if (warShipSoulInfoTable.ContainsKey(id))
        {
            return warShipSoulInfoTable[id];
        }
        return null;
    }
	/// <summary>
	/// The index is looked up directly as a row id. It returns null when no row has that id.
	/// </summary>
	public static WarshipGhostLimitInfo GetWarShipSoulLimitInfo(int  index)
	{
		if (warshipGhostLimitInfoTable.ContainsKey(index))
		{
			return warshipGhostLimitInfoTable[index];
		}
		return null;
	}
}
