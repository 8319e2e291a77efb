/*
 * Loads the share table from the Data/share XML into a static dictionary keyed by ShareInfo.type,
 * for lookup through GetInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SharePool : IDatabase
{
	static Dictionary<int, ShareInfo> infoTable = new Dictionary<int, ShareInfo>();
	
	public override IEnumerator Read()
	{		
		infoTable.Clear();
		
		ShareInfo newObj = new ShareInfo();
		
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/share"));
		
		List<object> datas = XmlHelper.GetInstance().alList;
		foreach(object obj in datas){
			newObj = (ShareInfo)obj;
			// Dictionary.Add throws ArgumentException if two rows share a type; Read clears the
			// table first, so reloading the same data does not hit this.
			infoTable.Add(newObj.type, newObj);

		}
	}
	
	public override IEnumerator ReRead()
	{
		yield break;
	}

	public static ShareInfo GetInfo(ShareType type)
	{
		if (infoTable.ContainsKey((int)type))
		{
			return infoTable[(int)type];
		}
		return null;
	}

}
