using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger conditions are keyed by their row id. BuffInfoPool resolves its condition ids
/// here, so this table must be loaded first.
/// </summary>
public class BuffTriggerConditionPool : IDatabase
{
    private static Dictionary<int, BuffTriggerConditionInfo> excelTable = new Dictionary<int, BuffTriggerConditionInfo>();
    private static volatile BuffTriggerConditionPool instance = null;

    public override IEnumerator Read()
    {
        excelTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(InitBuffTriggerCondition());
    }

    public override IEnumerator ReRead()
    {
        excelTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    private IEnumerator InitBuffTriggerCondition()
    {
        BuffTriggerConditionInfo newObject = new BuffTriggerConditionInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObject, "Data/buffTriggerCondition"));

        List<object> datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            newObject = (BuffTriggerConditionInfo)datas[i];
            // Two rows with the same id throw ArgumentException and end the load.
            excelTable.Add(newObject.id, newObject);
        }
    }

    public static BuffTriggerConditionInfo GetInfo(int buffId)
    {
        if (excelTable.ContainsKey(buffId))
        {
            return excelTable[buffId];
        }

        return null;
    }
}
