/*
 * Per-player state of one liveness task, joined to its table row through InfoId and sortable for
 * display.
 */
using UnityEngine;
using System;

public class ActiveRrewardDateInfo:IComparable {
	public int InfoId;
	public int IsFinish;
	public int NowValues;
    public int isLevelOk;

	public ActiveRrewardInfo curactiverrewardinfo{
		get{ return ActiveRrewardPool.GetInfo(InfoId);}
	}

    /// <summary>
    /// Rows with a lower IsFinish come first; ties fall back to the table row's sort field.
    /// </summary>
    public int CompareTo(object obj)
    {
        ActiveRrewardDateInfo tempObj = (ActiveRrewardDateInfo)obj;

        if(IsFinish != tempObj.IsFinish)
        {
            return IsFinish.CompareTo(tempObj.IsFinish);
        }

        return curactiverrewardinfo.sort.CompareTo(tempObj.curactiverrewardinfo.sort);
    }
}
