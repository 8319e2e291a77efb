/*
 * Loads four officer tables one after another: officers by id, fired-officer lines grouped by
 * step, experience rows by level, and rank rows under a "junxian_type" string key. Each load waits
 * on XmlHelper and then parses the packed fields of its rows, splitting lists on ';' and pairs on
 * '$'. The static lookups afterwards only read these dictionaries. They pick random lines, walk
 * experience levels, filter officers by quality, or rebuild the same string key to find rank rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 军官的数据池
/// </summary>
public class OfficerPool : IDatabase
{
    /// <summary>
    /// 军官数据表
    /// </summary>
    static Dictionary<int, OfficerInfo> tableInfo = new Dictionary<int, OfficerInfo>();

    /// <summary>
    /// Keyed by step. The first row read for a step is stored, and the contents of every later row
    /// with that step are appended to that first row's WordList.
    /// </summary>
    static Dictionary<int, OfficerWordInfo> CaptainWordList = new Dictionary<int, OfficerWordInfo>();

    /// <summary>
    /// 军官经验表
    /// </summary>
    static Dictionary<byte, OfficerExpInfo> captainExpInfoTable = new Dictionary<byte, OfficerExpInfo>();


    /// <summary>
    /// 军官升阶信息
    /// </summary>
    static Dictionary<string, CaptainRankInfo> captainRankInfoTable = new Dictionary<string, CaptainRankInfo>();

    /// <summary>
    /// 读表
    /// </summary>
    public override System.Collections.IEnumerator Read()
    {
        captainRankInfoTable.Clear();
        captainExpInfoTable.Clear();
        tableInfo.Clear();

        OfficerInfo info = new OfficerInfo();
        
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/" + "captain"));
        List<object> datas = XmlHelper.GetInstance().alList;

        for (int i = 0; i < datas.Count; i++)
        {
            info = (OfficerInfo)datas[i];
            // openSpellNeedGolds and openSpellNeedItems are parallel ';' lists: entry j gives a
            // gold cost and an "itemId$count" pair. For example, "100;200" with "5$1;6$2" yields
            // golds [100, 200], item ids [5, 6] and counts [1, 2]. The item list needs at least as
            // many entries as the gold list.
            string[] upStarNeedGoldStr = info.openSpellNeedGolds.Split(';');
            string[] upStarNeedItemAndNumStr = info.openSpellNeedItems.Split(';');
            for (int j = 0; j < upStarNeedGoldStr.Length; j++)
            {
                int gold = int.Parse(upStarNeedGoldStr[j]);

                info.upStarNeedGoldList.Add(gold);
                string[] strTmp = upStarNeedItemAndNumStr[j].Split('$');
                info.upStarNeedItemIdList.Add(int.Parse(strTmp[0]));
                info.upStarNeedItemNumList.Add(int.Parse(strTmp[1]));

            }

            // Parallel '$' lists read pairwise, as ushort and byte. promotionNeedCaptainNums must
            // be present, with at least as many entries, whenever promotionNeedItemNums is.
            if (info.promotionNeedItemNums != null)
            {
                string[] prometionNeedItemNumStr = info.promotionNeedItemNums.Split('$');
                string[] prometionNeedCaptainNumStr = info.promotionNeedCaptainNums.Split('$');
                for (int j = 0; j < prometionNeedItemNumStr.Length; j++)
                {
                    info.AddPromotionNeedItemNums(ushort.Parse(prometionNeedItemNumStr[j]));
                    info.AddpromotionNeedCaptainNums(byte.Parse(prometionNeedCaptainNumStr[j]));
                }
            }

            // baseValue is "attack$hp"; with fewer than two parts, the base attack and hp keep
            // whatever values they already had.
            string[] lvStr = info.baseValue.Split('$');
            if (lvStr.Length > 1)
            {
                info.basePropAttack = int.Parse(lvStr[0]);
                info.basePropHp = int.Parse(lvStr[1]);
            }


            // Each ';' piece of baseSpecialValue, including an empty one, goes to AddSpecialProp
            // unchanged.
            string[] specialPropStr = info.baseSpecialValue.Split(';');
            for (int j = 0; j < specialPropStr.Length; j++)
            {
                info.AddSpecialProp(specialPropStr[j]);
            }
            // A repeated officer id makes Add throw and stops the load.
            tableInfo.Add(info.id, info);
        }

        OfficerWordInfo info2 = new OfficerWordInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info2, "Data/" + "captainByFired"));
        datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            info2 = (OfficerWordInfo)datas[i];
            if (CaptainWordList.ContainsKey(info2.step))
            {
                CaptainWordList[info2.step].WordList.Add(info2.contents);
            }
            else
            {
                CaptainWordList.Add(info2.step, info2);
                info2.WordList.Add(info2.contents);
            }
        }

        OfficerExpInfo info3 = new OfficerExpInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info3, "Data/" + "captainExp"));
        datas = XmlHelper.GetInstance().alList;

        for (int i = 0; i < datas.Count; i++)
        {
            info3 = (OfficerExpInfo)datas[i];
            // Keyed by lv as a byte; GetLvUpExp_List later reads this table with consecutive byte
            // keys.
            captainExpInfoTable.Add(info3.lv, info3);
        }

        CaptainRankInfo info4 = new CaptainRankInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info4, "Data/" + "captainRank"));

        datas = XmlHelper.GetInstance().alList;

        foreach (object data in datas)
        {
            info4 = (CaptainRankInfo)data;
            // Both fields are "attack$hp" and are applied only when they split into at least two
            // parts.
            string[] lvStr = info4.lvAddProperty.Split('$');
            string[] promoteStr = info4.promoteAddProperty.Split('$');
            if (lvStr.Length > 1)
            {
                info4.lvAddAttack = int.Parse(lvStr[0]);
                info4.lvAddHp = int.Parse(lvStr[1]);
            }

            if (promoteStr.Length > 1)
            {
                info4.promoteAttack = int.Parse(promoteStr[0]);
                info4.promoteHp = int.Parse(promoteStr[1]);
            }
            string[] specialPropStr = info4.promoteAddSpecialProperty.Split(';');
            for (int j = 0; j < specialPropStr.Length; j++)
            {
                info4.AddPromoteSpecialProperty(specialPropStr[j]);
            }

            // Joins junxian and type with '_', so junxian 3 and type 2 give "3_2". This matches
            // the key GetCaptainRankInfo builds from its arguments.
            captainRankInfoTable.Add(info4.junxian + "_" + info4.type, info4);
        }


    }

    /// <summary>
    /// 从军官数据表中读取指定id的军官
    /// </summary>
    /// <param name="CaptianId">军官id</param>
    /// <returns>指定军官</returns>
    public static OfficerInfo GetInfo(int CaptianId)
    {
        if (!tableInfo.ContainsKey(CaptianId))
        {
            Debug.LogError("Can't find captain id +" + CaptianId);
            return null;
        }

        return tableInfo[CaptianId];
    }

    public static string GetWordInfo(int step)
    {
        if (CaptainWordList.ContainsKey(step))
        {
            // The int overload of Random.Range excludes its upper bound, so the index always falls
            // inside WordList and each line is equally likely.
            int randomValue = UnityEngine.Random.Range(0, CaptainWordList[step].WordList.Count);
            return CaptainWordList[step].WordList[randomValue];
        }
        return null;
    }

    /// <summary>
    /// 根据等级获取军官升级相关属性
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static OfficerExpInfo GetCaptainExpInfo(byte lv)
    {
        if (captainExpInfoTable.ContainsKey(lv))
        {
            return captainExpInfoTable[lv];
        }
        return null;
    }

    /// <summary>
    /// 重载表
    /// </summary>
    public override System.Collections.IEnumerator ReRead()
    {
        // Only tableInfo is cleared here; Read then clears it again, together with the rank and
        // experience tables.
        if (tableInfo != null)
        {
            tableInfo.Clear();
            yield return GameManager.GetInstance().StartCoroutine(Read());
        }
    }

    /// <summary>
    /// 获取当前指定军官等级分布情况，以及判断当且经验值与指定经验是否超过等级范围
    /// </summary>
    /// <param name="Lv"></param>
    /// <param name="LastExp"></param>
    /// <param name="AddExp"></param>
    /// <returns></returns>
    public static List<float> GetLvUpExp_List(int Lv, int LastExp, int AddExp)
    {
        List<float> values = new List<float>();
        int tempValue = 0;
        // Walks levels from Lv upward while i is below the row count, adding each level's exp
        // while the running total is still below LastExp + AddExp. For example, with rows at
        // levels 1 to 3 holding 100, 200 and 300, and Lv 1, LastExp 50, AddExp 200: level 1 adds
        // 100, then level 2 adds 200. The loop ends before i reaches 3, giving [100, 200].
        for (byte i = (byte)Lv; i < captainExpInfoTable.Count; i++)
        {
            if (tempValue < LastExp + AddExp)
            {
                values.Add(captainExpInfoTable[i].exp);
                tempValue += captainExpInfoTable[i].exp;
            }

        }

        // When nothing was added, for example when Lv is at or past the row count, the list holds
        // only the exp of the row whose key equals the row count.
        if (values.Count == 0)
        {
            values.Add(captainExpInfoTable[(byte)captainExpInfoTable.Count].exp);
        }

        return values;
    }

    public static String GetCountrySpriteName(OfficerInfo info)
    {
        return GetCountrySpriteName(info.nationality);
    }

    public static string GetCountrySpriteName(int nationality)
    {
        // Nationalities 1 to 5 each map to one of two sprite names, chosen by
        // AccountControl.isExamineMode; any other value gives null.
        switch (nationality) 
        {
            case 1: return AccountControl.isExamineMode ? "GQ_RB" : "GQ_riben";
            case 2: return AccountControl.isExamineMode ? "GQ_DG" : "GQ_deguo";
            case 3: return AccountControl.isExamineMode ? "GQ_YG" : "GQ_yingguo";
            case 4: return AccountControl.isExamineMode ? "GQ_MG" : "GQ_meiguo";
            case 5: return AccountControl.isExamineMode ? "GQ_ELS" : "GQ_eguo";
            default: return null;
        }
    }

    public static List<OfficerInfo> GetCaptainInfoByQuality(int quality)
    {
        List<OfficerInfo> qualityInfo = new List<OfficerInfo>();
        // Scans all officers, keeping table order; an empty list comes back when none match.
        foreach (OfficerInfo info in tableInfo.Values)
        {
            if (info.quality == quality)
            {
                qualityInfo.Add(info);
            }
        }

        return qualityInfo;
    }

    public static CaptainRankInfo GetCaptainRankInfo(byte rankLv, byte famousQuality)
    {
        // Builds the same "rank_type" key as Read, so rankLv 3 and famousQuality 2 look up "3_2";
        // returns null when that key has no row.
        string key = rankLv.ToString() + "_" + famousQuality.ToString();
        if (captainRankInfoTable.ContainsKey(key))
        {
            return captainRankInfoTable[key];
        }
        return null;
    }
}
