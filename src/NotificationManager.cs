/*
 * Tracks which NotificationPool reminders are switched on and works out when each would fire.
 * RegisterNotification rebuilds registered from the saved flags. StartNotification and
 * StartOnceNotification fill scheduled only from registered, so they schedule nothing until
 * RegisterNotification has run. Daily reminders go to their next hour:minute and one-off reminders
 * a delay in seconds from now. CancelOnceNotification removes only the one-off entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Schedules the reminders of NotificationPool that the player left on (PlayerPrefs
/// "Notification" + id, on by default). No device notifications exist here, so the schedule is
/// kept and logged.
/// </summary>
public class NotificationManager
{
    private static NotificationManager instance;

    public List<NotificationPool.NotificationInfo> registered = new List<NotificationPool.NotificationInfo>();
    // When each scheduled reminder (by id) fires.
    public Dictionary<int, DateTime> scheduled = new Dictionary<int, DateTime>();

    public static NotificationManager GetInstance()
    {
        if (instance == null)
        {
            instance = new NotificationManager();
        }
        return instance;
    }

    public static bool IsOn(int id)
    {
        // The default of 1 means a reminder the player has never switched counts as on.
        return PlayerPrefs.GetInt("Notification" + id, 1) == 1;
    }

    public static void SetOn(int id, bool on)
    {
        PlayerPrefs.SetInt("Notification" + id, on ? 1 : 0);
    }

    public void RegisterNotification()
    {
        // Only registered is rebuilt here; scheduled keeps its entries until they are removed or
        // overwritten.
        registered.Clear();
        foreach (NotificationPool.NotificationInfo info in NotificationPool.GetNotificationList())
        {
            if (IsOn(info.id))
            {
                registered.Add(info);
            }
        }
    }

    // The daily reminders, each at its next hour:minute.
    public void StartNotification()
    {
        DateTime now = DateTime.Now;
        foreach (NotificationPool.NotificationInfo info in registered)
        {
            if (info.once)
            {
                continue;
            }
            // For example, at 21:30 a reminder with hour 20 and minute 0 gets 20:00 today, which
            // is not after now, so it moves to 20:00 tomorrow. A time exactly equal to now also
            // moves to the next day.
            DateTime at = now.Date.AddHours(info.hour).AddMinutes(info.minute);
            if (at <= now)
            {
                at = at.AddDays(1);
            }
            Schedule(info, at);
        }
    }

    public void StartOnceNotification()
    {
        foreach (NotificationPool.NotificationInfo info in registered)
        {
            if (info.once)
            {
                // delay counts seconds from the moment this runs, so a later call pushes the time
                // back.
                Schedule(info, DateTime.Now.AddSeconds(info.delay));
            }
        }
    }

    public void CancelOnceNotification()
    {
        foreach (NotificationPool.NotificationInfo info in registered)
        {
            if (info.once)
            {
                // Daily entries are left as they are.
                scheduled.Remove(info.id);
            }
        }
    }

    private void Schedule(NotificationPool.NotificationInfo info, DateTime at)
    {
        // The indexer overwrites any earlier time for the same id, so each id has at most one
        // entry.
        scheduled[info.id] = at;
        Debug.Log("Notification " + info.id + " at " + at.ToString("yyyy-MM-dd HH:mm") + ": " + info.content);
    }
}
