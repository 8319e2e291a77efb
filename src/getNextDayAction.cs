using System;
using UnityEngine;

/// <summary>
/// Keeps the time at which the next game day starts, so daily state can be asked for again then.
/// </summary>
public class getNextDayAction
{
    private static getNextDayAction instance;
    public DateTime nextDayRunTime;

    public static getNextDayAction Getinstance()
    {
        if (instance == null)
        {
            instance = new getNextDayAction();
        }
        return instance;
    }

    public void GetNextDayRunTime()
    {
        nextDayRunTime = DateTime.Today.AddDays(1);
        Debug.Log("next day starts at " + nextDayRunTime);
    }
}
