/*
 * Builds two static tables. The first holds missions keyed by id, with their currency and goods
 * rewards parsed into lists. The second holds daily mission rewards keyed by player level, each
 * with green, blue and purple currency lists. Read fills them in that order and waits on each XML
 * load. GetInfo and GetRewardInfo only read the tables, so they depend on Read having finished.
 * Reward strings use ';' between entries and '$' between fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 任务数据池
/// </summary>
public class MissionPool : IDatabase
{

    /// <summary>
    /// 任务数据表
    /// </summary>
    private static Dictionary<int, MissionInfo> TableInfo = new Dictionary<int, MissionInfo>();

    /// <summary>
    /// 奖励数据表
    /// </summary>
    private static Dictionary<int, MissionRewardInfo> RewardTableInfo = new Dictionary<int, MissionRewardInfo>();

    /// <summary>
    /// 读表
    /// </summary>
    public override IEnumerator Read()
    {
        RewardTableInfo.Clear();
        TableInfo.Clear();

        MissionInfo info = new MissionInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/" + "mission"));
        List<object> datas = XmlHelper.GetInstance().alList;

        foreach (object data in datas)
        {
            info = (MissionInfo)data;

            // Each ';' entry is "type$amount". For example, "2$500" gives a Currency of type 2
            // with restAmount 500, plus a RewardData with rewardType 1, rewardId 2 and rewardCount
            // 500. Empty entries, such as the one after a trailing ';', are skipped.
            if (info.awardCurrencys != null && !info.awardCurrencys.Equals(string.Empty))
            {
                string[] strs = info.awardCurrencys.Split(';');
                for (int i = 0; i < strs.Length; i++)
                {
                    if (strs[i] != null && !strs[i].Equals(string.Empty))
                    {
                        Currency currency = new Currency();
                        string[] strs2 = strs[i].Split('$');
                        // The cast through byte keeps only the low 8 bits of the parsed type
                        // before it becomes the enum.
                        currency.type = (Currency.CURRENCY_TYPE)(byte)int.Parse(strs2[0]);
                        currency.restAmount = int.Parse(strs2[1]);
                        info.awardCurrencyList.Add(currency);

                        RewardData rewardData = new RewardData();
                        rewardData.rewardType = 1;
                        rewardData.rewardId = (byte)currency.type;
                        rewardData.rewardCount = currency.restAmount;

                        info.rewardDataList.Add(rewardData);
                    }
                }
            }

            // Goods entries are "type$id$count", so "3$1005$2" gives rewardType 3, rewardId 1005
            // and rewardCount 2. Each entry overwrites info.rewardData, which therefore ends as
            // the last goods entry. rewardDataList keeps every entry, after the currency ones.
            if(info.awardGoods!=null && !info.awardGoods.Equals(string.Empty))
            {
                string[] strs = info.awardGoods.Split(';');
                for (int i = 0; i < strs.Length; i++)
                {
                    if (strs[i] != null && !strs[i].Equals(string.Empty))
                    {
                        string[] strs2 = strs[i].Split('$');

                        RewardData rewardData = new RewardData();
                        rewardData.rewardType = (byte)int.Parse(strs2[0]);
                        rewardData.rewardId = (ushort)int.Parse(strs2[1]);
                        rewardData.rewardCount = int.Parse(strs2[2]);

                        info.rewardData = rewardData;

                        info.rewardDataList.Add(rewardData);
                    }
                }
            }
            

            // A repeated mission id makes Add throw and stops the rest of the load.
            TableInfo.Add(info.id, info);
        }

        MissionRewardInfo info2 = new MissionRewardInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info2, "Data/" + "dayMissionReward"));
        List<object> reDatas = XmlHelper.GetInstance().alList;

        foreach (object data in reDatas)
        {
            info2 = (MissionRewardInfo)data;
            info2.GreenAwardCurrencyList = GetCurrencyList(info2.green);
            info2.BlueAwardCurrencyList = GetCurrencyList(info2.blue);
            info2.PurpleAwardCurrencyList = GetCurrencyList(info2.purple);

            // Keyed by playerLv, which is the value GetRewardInfo looks up; a repeated level
            // throws here.
            RewardTableInfo.Add(info2.playerLv, info2);
        }
    }

    /// <summary>
    /// 重载表
    /// </summary>
    public override IEnumerator ReRead()
    {
        // Read clears both tables itself, so the result is the same as calling Read directly.
        if (TableInfo != null)
        {
            TableInfo.Clear();
            RewardTableInfo.Clear();
        }
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// 从任务数据表中读取某一条任务
    /// </summary>
    /// <param name="id">任务ID值</param>
    /// <returns>指定任务</returns>
    public static MissionInfo GetInfo(int id)
    {
        if (TableInfo.ContainsKey(id))
        {
            return TableInfo[id];
        }
        Debug.LogError("can't find missionID+" + id);
        return null;
    }

    /// <summary>
    /// 按玩家等级从奖励数据表中读取任务奖励
    /// </summary>
    /// <param name="quality">任务品质</param>
    /// <returns>指定任务奖励</returns>
    public static MissionRewardInfo GetRewardInfo(int quality)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        // The quality argument does not affect the result: the row is chosen only by the current
        // player's level. The indexer throws KeyNotFoundException when that level has no row.
        return RewardTableInfo[player.level];
    }

    public List<Currency> GetCurrencyList(String str)
    {
        List<Currency> currencys = new List<Currency>();
        // Uses the same "type$amount" format as awardCurrencys in Read. Blank entries are skipped,
        // so an empty or all-blank string gives an empty list.
        string[] strs = str.Split(';');

        for (int i = 0; i < strs.Length; i++)
        {
            if (strs[i] != null && !strs[i].Equals(string.Empty))
            {
                Currency currency = new Currency();
                string[] strs2 = strs[i].Split('$');
                currency.type = (Currency.CURRENCY_TYPE)(byte)int.Parse(strs2[0]);
                currency.restAmount = int.Parse(strs2[1]);
                currencys.Add(currency);
            }
        }
        return currencys;
    }
}
