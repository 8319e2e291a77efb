/*
 * Stores one buff effect: a property id, a flat value, a percent, and a list of values chosen by
 * promotion level.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffEffectInfo
{
    //buff名字
    public int effectPropertyId;
    //buff值
    public int effectPropertyValue;

    public int effectPropertyPercent;

    private List<int> effectPropertyValueList = new List<int>();

    public void AddEffectPropertyValue(int value)
    {
        effectPropertyValueList.Add(value);
    }

    public List<int> GetEffectPropertyValueList()
    {
        return effectPropertyValueList;
    }

    /// <summary>
    /// Picks the entry for the given level and falls back to entry 0 past the end. With three
    /// values, level 5 returns the first, so at least one value must be added first.
    /// </summary>
    public int GetEffectPropertyValue(byte prometionLv = 0)
    {
        if (prometionLv < effectPropertyValueList.Count)
        {
            return effectPropertyValueList[prometionLv];
        }
        else
        {
            return effectPropertyValueList[0];
        }
    }

}
