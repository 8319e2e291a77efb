/*
 * Loads four medal tables from XML data files into static dictionaries and serves lookups from
 * them. Read clears every dictionary, then handles one table at a time. For each table it starts
 * XmlHelper's loader as a coroutine, waits for it, and takes the parsed rows from the helper's
 * shared alList, so the loads must run one after another. While loading, it expands each row's
 * delimited string fields into that row's own lists and dictionaries. The Get methods return
 * either the live dictionaries or a single entry, with null when the key is absent.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class MedalPool : IDatabase {
    /// <summary>
    /// These are static, so every caller shares the last loaded tables; Read clears them first so
    /// that a reload doesn't hit duplicate keys.
    /// </summary>
    private static Dictionary<byte, MedalLimitInfo> medalLimitInfoDic = new Dictionary<byte, MedalLimitInfo>();
    private static Dictionary<ushort, MedalInfo> medalInfoDic = new Dictionary<ushort, MedalInfo>();
    private static Dictionary<ushort, MedalSuitInfo> medalSuitInfoDic = new Dictionary<ushort, MedalSuitInfo>();
    private static Dictionary<string, MedalLvUpInfo> medalLvUpInfoDic = new Dictionary<string, MedalLvUpInfo>();

    public override IEnumerator Read() {
        medalLvUpInfoDic.Clear();
        medalSuitInfoDic.Clear();
        medalLimitInfoDic.Clear();
        medalInfoDic.Clear();
        MedalLimitInfo medalLimitInfo = new MedalLimitInfo();
        // alList is read only after this coroutine has finished, because the next table load
        // overwrites it.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(medalLimitInfo, "Data/medalOpenLimit"));
        var data = XmlHelper.GetInstance().alList;
        foreach (var item in data) {
            medalLimitInfo = (MedalLimitInfo)item;
            // Dictionary.Add throws on a repeated id, which stops the coroutine and leaves the
            // later tables empty.
            medalLimitInfoDic.Add(medalLimitInfo.id, medalLimitInfo);
        }

        MedalInfo medalInfo = new MedalInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(medalInfo, "Data/newMedal"));
        data = XmlHelper.GetInstance().alList;
        foreach (var item in data) {
            medalInfo = (MedalInfo)item;
            // baseProperty holds pairs split by ';', each written as id$value. For example,
            // "1$100;3$20" adds id 1 with 100 and id 3 with 20; a piece without '$' is skipped.
            string[] strs = medalInfo.baseProperty.Split(';');
            for (int i = 0; i < strs.Length; i++) {
                string[] sArr = strs[i].Split('$');
                if (sArr.Length > 1) {
                    byte id = byte.Parse(sArr[0]);
                    int val = int.Parse(sArr[1]);
                    medalInfo.AddBaseProperty(id, val);
                }
            }

            // mapProperty holds a single id$value pair; a value without '$' adds nothing.
            strs = medalInfo.mapProperty.Split('$');
            if (strs.Length > 1) {
                byte id = byte.Parse(strs[0]);
                int val = int.Parse(strs[1]);
                medalInfo.AddMapProperty(id, val);
            }

            // Conditions and their amounts are parallel '$' lists read by position, so the i-th
            // amount belongs to the i-th condition, and the condition count drives the loop.
            string[] strs1 = medalInfo.exchangeConditions.Split('$');
            string[] strs2 = medalInfo.exchangeConditionNums.Split('$');
            for (int i = 0; i < strs1.Length; i++) {
                medalInfo.AddBuyCondition(int.Parse(strs1[i]));
                medalInfo.AddBuyConditionNum(int.Parse(strs2[i]));
            }
            medalInfoDic.Add(medalInfo.medalId, medalInfo);
        }

        MedalSuitInfo medalSuitInfo = new MedalSuitInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(medalSuitInfo, "Data/medalConvention"));
        data = XmlHelper.GetInstance().alList;
        foreach (var item in data) {
            medalSuitInfo = (MedalSuitInfo)item;
            // Each tier field is id$value. A zero id marks an unused tier and is skipped, so the
            // suit's lists hold only the tiers in use, in two-to-five order.
            string[] str1 = medalSuitInfo.twoProperty.Split('$');
            string[] str2 = medalSuitInfo.threeProperty.Split('$');
            string[] str3 = medalSuitInfo.fourProperty.Split('$');
            string[] str4 = medalSuitInfo.fiveProperty.Split('$');
            if (str1.Length > 1) {
                if (byte.Parse(str1[0]) != 0) {
                    medalSuitInfo.AddSuitPropertyId(byte.Parse(str1[0]));
                    medalSuitInfo.AddSuitPropertyValue(int.Parse(str1[1]));
                }
                if (byte.Parse(str2[0]) != 0) {
                    medalSuitInfo.AddSuitPropertyId(byte.Parse(str2[0]));
                    medalSuitInfo.AddSuitPropertyValue(int.Parse(str2[1]));
                }
                if (byte.Parse(str3[0]) != 0) {
                    medalSuitInfo.AddSuitPropertyId(byte.Parse(str3[0]));
                    medalSuitInfo.AddSuitPropertyValue(int.Parse(str3[1]));
                }
                if (byte.Parse(str4[0]) != 0) {
                    medalSuitInfo.AddSuitPropertyId(byte.Parse(str4[0]));
                    medalSuitInfo.AddSuitPropertyValue(int.Parse(str4[1]));
                }
            }
            medalSuitInfoDic.Add(medalSuitInfo.conventionId, medalSuitInfo);
        }

        MedalLvUpInfo medalLvUpInfo = new MedalLvUpInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(medalLvUpInfo, "Data/medalLvUp"));
        data = XmlHelper.GetInstance().alList;
        foreach (var item in data) {
            medalLvUpInfo = (MedalLvUpInfo)item;
            string[] str = medalLvUpInfo.promotePropertyRatio.Split(';');
            for (int i = 0; i < str.Length; i++) {
                string[] propStr = str[i].Split('$');
                if (propStr.Length > 1) {
                    medalLvUpInfo.AddPromoteProp(byte.Parse(propStr[0]), int.Parse(propStr[1]));
                }
            }
            // Keyed by quality and level joined with '_', so quality 3 at level 2 gives "3_2";
            // GetMedalLvUpInfo builds the same key.
            medalLvUpInfoDic.Add(medalLvUpInfo.medalQuality + "_" + medalLvUpInfo.level, medalLvUpInfo);
        }
    }

    public override IEnumerator ReRead() {
        // This starts Read as its own coroutine and waits for it, so the caller resumes only once
        // the reload has finished.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static Dictionary<byte, MedalLimitInfo> GetMedalLimitInfoDic() {
        return medalLimitInfoDic;
    }

    /// <summary>
    /// Returns null rather than throwing for an unknown key, so callers must check the result.
    /// </summary>
    public static MedalLimitInfo GetMedalLimitInfo(byte index) {
        if (medalLimitInfoDic.ContainsKey(index)) {
            return medalLimitInfoDic[index];
        }
        return null;
    }

    public static Dictionary<ushort, MedalInfo> GetMedalInfoDic() {
        return medalInfoDic;
    }

    public static MedalInfo GetMedalInfo(ushort id) {
        if (medalInfoDic.ContainsKey(id)) {
            return medalInfoDic[id];
        }
        return null;
    }

    public static Dictionary<ushort, MedalSuitInfo> GetMedalSuitInfoDic() {
        return medalSuitInfoDic;
    }

    public static MedalSuitInfo GetMedalSuitInfo(ushort id) {
        if (medalSuitInfoDic.ContainsKey(id)) {
            return medalSuitInfoDic[id];
        }
        return null;
    }

    public static Dictionary<string, MedalLvUpInfo> GetMedalLvUpInfoDic() {
        return medalLvUpInfoDic;
    }

    public static MedalLvUpInfo GetMedalLvUpInfo(byte quality, byte level) {
        string id = quality + "_" + level;
        if (medalLvUpInfoDic.ContainsKey(id)) {
            return medalLvUpInfoDic[id];
        }
        return null;
    }
}
