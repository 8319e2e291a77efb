/*
 * Loads buff rows from "Data/buff" into a static table keyed by buff id and builds each row's
 * per-level effect lists and its trigger conditions. Read waits for InitBuff to finish, and ReRead
 * empties the table first and then runs Read. Each condition id is looked up in
 * BuffTriggerConditionPool while the rows are processed, so that table must already be filled.
 * GetInfo returns null for an id that was not loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuffInfoPool : IDatabase
{
    /// <summary>
    /// Static, so every BuffInfoPool object shares one table.
    /// </summary>
    private static Dictionary <int, BuffInfo> excelTable = new Dictionary <int, BuffInfo>();
    private static BuffInfoPool instance = null;

    public override IEnumerator Read()
    {
        yield return GameManager.GetInstance().StartCoroutine(InitBuff());
    }

    public override IEnumerator ReRead()
    {
        excelTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    IEnumerator InitBuff()
    {
        excelTable.Clear();

        BuffInfo newObject = new BuffInfo();
        // After this coroutine ends, the parsed rows are taken from XmlHelper's alList, and the
        // object passed in is replaced by each row in the loop below.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObject, "Data/buff"));

        List<object> datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            newObject = (BuffInfo)datas[i];
            //每一级单独构建一个BuffEffectInfo序列
            //首先对准备装配的数据进行检验
            string[] effectPropertyValueGroup = newObject.effectPropertyValue.Split(';');
            // Value and percent strings use ';' between levels and '$' between effects within a
            // level, while the id string has only '$' and is shared by every level.
            string[] effectPropertyPercentGroup = newObject.effectPropertyPercent.Split(';');
            string[] effectPropertyIdList = newObject.effectPropertyId.Split('$');

            // For example, values "1$2;3$4;5$6" (three groups) and percents "10$20" (one group)
            // give groupCount 3, and levels 1 and 2 reuse percent group 0.
            int groupCount = Mathf.Max(effectPropertyValueGroup.Length, effectPropertyPercentGroup.Length);
            for (int level = 0; level < groupCount; ++level)
            {
                //暂时先用第一组数据代替其他几组数据
                int effectPropertyValueGroupIndex = level < effectPropertyValueGroup.Length ? level : 0;
                int effectPropertyPercentGroupIndex = level < effectPropertyPercentGroup.Length ? level : 0;

                string[] effectPropertyValue = effectPropertyValueGroup[effectPropertyValueGroupIndex].Split('$');
                string[] effectPropertyPercentList = effectPropertyPercentGroup[effectPropertyPercentGroupIndex].Split('$');
                List<BuffEffectInfo> buffEffectInfoList = new List <BuffEffectInfo>();
                // Ids, percents and values are matched by position j. With ids "101$$103", the
                // empty middle id is skipped, so the list holds two effects and the third effect
                // takes the third value and percent. A missing or empty percent or value keeps
                // BuffEffectInfo's default, and int.Parse throws on text that is not a number.
                for (int j = 0; j < effectPropertyIdList.Length; j++)
                {
                    BuffEffectInfo buffEffectInfo = new BuffEffectInfo();
                    //校验id
                    if(effectPropertyIdList.Length > j && !effectPropertyIdList[j].Equals(string.Empty))
                    {
                        buffEffectInfo.effectPropertyId = int.Parse(effectPropertyIdList[j]);
                    }
                    else
                    {
                        continue;
                    }
                    //校验比例
                    if (effectPropertyPercentList.Length > j && !effectPropertyPercentList[j].Equals(string.Empty))
                    {
                        buffEffectInfo.effectPropertyPercent = int.Parse(effectPropertyPercentList[j]);
                    }
                    //校验绝对值
                    if(effectPropertyValue.Length > j && !effectPropertyValue[j].Equals(string.Empty))
                    {
                        buffEffectInfo.effectPropertyValue = int.Parse(effectPropertyValue[j]);
                    }
                    buffEffectInfoList.Add(buffEffectInfo);
                }
                // Each level is stored under a byte key that starts at 0.
                newObject.AddBuffEffectInfoTable((byte)level, buffEffectInfoList);
            }

            //有条件列表
            string[] effectiveConditions = newObject.effectiveConditions.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Each non-empty ',' entry must be a numeric condition id; empty entries are
            // skipped. An unknown id returns null and the Kind read throws.
            for (int j = 0; j < effectiveConditions.Length; j++)
            {
                BuffTriggerConditionInfo buffTriggerConditionInfo = BuffTriggerConditionPool.GetInfo(int.Parse(effectiveConditions[j]));
                ICondition condition = ConditionFactory.CreateCondition((ConditionKind)buffTriggerConditionInfo.Kind);
                newObject.AddCondition(condition, buffTriggerConditionInfo);
            }
            // A second row with the same id makes Add throw, which ends the load and leaves the
            // earlier rows in the table.
            excelTable.Add(newObject.id, newObject);
        }
    }

    public static BuffInfo GetInfo(int buffId)
    {
        if (excelTable.ContainsKey(buffId))
        {
            return excelTable[buffId];
        }

        return null;
    }
}
