/*
 * Base record for one backpack stack: an id and a count. The item's static info is looked up by id
 * on every call, and CompareTo gives the order used when lists are sorted.
 */
using System;
using UnityEngine;

/// <summary>
/// 道具数据
/// </summary>
public abstract class BackpackData : IComparable
{
	public int id;
	public int num;

	protected BackpackData () { }


	public BackpackInfo GetInfo()
	{
		return ItemPool.GetBackPackInfo(id);
	}
	
    //重写比较方法
    public int CompareTo(object obj)
    {
        BackpackData data = (BackpackData)obj;
		if(GetInfo().quality == data.GetInfo().quality)
		{
			return GetInfo().effect.CompareTo(data.GetInfo().effect);
		}
		else
		{
			return data.GetInfo().quality.CompareTo(GetInfo().quality);
		}
    }
	
	public abstract PropType GetPropType();
}
