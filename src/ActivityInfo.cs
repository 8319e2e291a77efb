/*
 * Holds one activity's title, text and index; sorting orders activities by descending index.
 */
using System;
public class ActivityInfo : IComparable
{
	public string title;
	public string context;
	public byte index;
	public ActivityInfo()
	{
	}
	public int CompareTo(object obj)
	{
		ActivityInfo activityInfo = (ActivityInfo)obj;
		return activityInfo.index.CompareTo(this.index);
	}
}
