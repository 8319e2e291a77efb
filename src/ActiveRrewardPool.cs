/*
 * Loads the liveness task table and the chest table from XML into two static dictionaries keyed by
 * id. Each chest's award string is parsed into RewardData entries during the load. Lookups log an
 * error and return null for unknown ids.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActiveRrewardPool : IDatabase {
	
	static Dictionary<int,ActiveRrewardInfo> TableInfo = new Dictionary<int, ActiveRrewardInfo>();
    static Dictionary<int, ActiveRrewardBoxDate> TableBoxInfo = new Dictionary<int, ActiveRrewardBoxDate>();
	public override IEnumerator Read()
	{
		TableInfo.Clear();
        TableBoxInfo.Clear();

        ActiveRrewardInfo activeObj = new ActiveRrewardInfo();
        ActiveRrewardBoxDate objBox = new ActiveRrewardBoxDate();

        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(activeObj, "Data/liveness"));
        // Results come back in the helper's alList, so they are read right after each load
        // finishes.
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            activeObj = (ActiveRrewardInfo)obj;
            // Dictionary.Add throws on a duplicate id, which stops the load.
            TableInfo.Add(activeObj.id, activeObj);
        }

        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(objBox, "Data/livenessAward"));
        List<object> boxData = XmlHelper.GetInstance().alList;
        foreach (object boxobj in boxData)
        {
            objBox = (ActiveRrewardBoxDate)boxobj;

            if (objBox.award != null && !objBox.award.Equals(string.Empty))
            {
                // Entries are split on ';' and fields on '$' as type$id$count. For example,
                // "1$2$3" gives type 1, id 2, count 3. Fewer than three fields or a non-number
                // throws.
                string[] cura = objBox.award.Split(';');
                for (int i = 0; i < cura.Length; i++)
                {
                    string[] curb = cura[i].Split('$');

                    RewardData curdata = new RewardData();
                    // The casts keep only the low bits, e.g. type 300 becomes 44.
                    curdata.rewardType = (byte)(int.Parse(curb[0]));
                    curdata.rewardId = (ushort)(int.Parse(curb[1]));
                    curdata.rewardCount = int.Parse(curb[2]);
                    objBox.rewardData.Add(curdata);
                }
            }

            TableBoxInfo.Add(objBox.id, objBox);
        }


        yield break;
	}

	
	public override IEnumerator ReRead()
	{
		// Read clears both tables itself, so this clear only repeats part of that.
		if (TableInfo != null) {
			TableInfo.Clear();
		}

		yield return GameManager.GetInstance ().StartCoroutine (Read ());
	}

	/// <summary>
	/// A null result makes callers such as CompareTo throw when they read its fields.
	/// </summary>
	public static ActiveRrewardInfo GetInfo(int id)
	{
		if (TableInfo.ContainsKey(id))
		{
			return TableInfo[id];
		}
		Debug.LogError("can't find activeRrewardID+"+id);
		return null;
	}


    public static ActiveRrewardBoxDate GetBoxInfo(int id)
    {
        if (TableBoxInfo.ContainsKey(id))
        {
            return TableBoxInfo[id];
        }
        Debug.LogError("can't find activeRrewardID+" + id);
        return null;
    }
}
