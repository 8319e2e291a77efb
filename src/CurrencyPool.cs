/*
 * Loads currency exchange rows from "Data/exchange" into a static table keyed by byte
 * currencyTypeId. ReRead runs Read again, and GetCurrencyRateInfo returns null for an unknown id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CurrencyPool : IDatabase
{
    private static Dictionary<byte, CurrencyRateInfo> currencyRateTable = new Dictionary<byte, CurrencyRateInfo>();

    public override IEnumerator Read()
    {
        // Clearing first lets a repeated Read add the same keys without a duplicate-key exception.
        currencyRateTable.Clear();

        CurrencyRateInfo currencyRateInfo = new CurrencyRateInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(currencyRateInfo, "Data/exchange"));

        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            currencyRateInfo = (CurrencyRateInfo)obj;
            // A repeated currencyTypeId makes Add throw, ending the load with the earlier rows
            // kept.
            currencyRateTable.Add(currencyRateInfo.currencyTypeId, currencyRateInfo);
        }
    }

    public override IEnumerator ReRead()
    {
        // Read is awaited, so lookups after ReRead see the refilled table.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static CurrencyRateInfo GetCurrencyRateInfo(byte typeId)
    {
        if (currencyRateTable.ContainsKey(typeId))
        {
            return currencyRateTable[typeId];
        }
      
        return null;
    }
}
