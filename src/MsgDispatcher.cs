using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Util;

/// <summary>
/// Hands each received message to the Action whose ProcessMessage takes its id. Actions are named,
/// not referenced, so the table holds Actions not yet written; each is looked up when its first
/// message comes.
/// </summary>
public static class MsgDispatcher
{
    private class Entry
    {
        public int first;
        public int last;
        public string action;
        public bool resolved;
        public MethodInfo getInstance;
        public MethodInfo processMessage;
    }

    private static readonly List<Entry> table = new List<Entry>();

    static MsgDispatcher()
    {
        // One line per Action: the ids it takes, and its class (static GetInstance(), and
        // ProcessMessage(ushort, ByteBuffer)). A request id is odd, its reply the next even id.
        // A new Action sends and takes ids in the range given to it here.
        Register(1701, 1799, "BackpackAction");
        Register(2701, 2799, "GuideAction");
        Register(3001, 3099, "MailAction");
        Register(3401, 3499, "SystemOptionAction");
        Register(4001, 4099, "WarshipAction");
        Register(5301, 5399, "ArenaAction");
        Register(5401, 5499, "SailorAction");
        Register(5601, 5999, "ActivityAction");
        Register(6101, 6199, "WorldBossAction");
        // Ids LimitActivityAction does not take fall through to FundAction: FundAction uses 6251-6299.
        Register(6201, 6299, "LimitActivityAction");
        Register(7101, 7199, "ArtBookAction");
        Register(8201, 8299, "ActiveRrewardAction");
        Register(8901, 8999, "PersistTimeAction");
        Register(10001, 10099, "ChampionGameAction");
        Register(10101, 10199, "ChatAction");
        Register(10201, 10299, "ClimbingAction");
        Register(10301, 10399, "CodeAction");
        Register(10401, 10499, "ConstructionAction");
        Register(10501, 10599, "CrossNationUnionWarAction");
        Register(10601, 10699, "FriendAction");
        Register(10701, 10799, "GuankaAction");
        Register(10801, 10899, "GuildAction");
        Register(10901, 10999, "GuildGuankaAction");
        Register(11001, 11099, "MedalAction");
        Register(11101, 11199, "OfficerAction");
        Register(11201, 11299, "PlayerAction");
        Register(11301, 11399, "ResourceGuankaAction");
        Register(11401, 11499, "SchoolAction");
        Register(11501, 11599, "ShareMissionAction");
        Register(11601, 11699, "ShipBluePrintsAction");
        Register(11701, 11799, "ShipFactoryAction");
        Register(11801, 11899, "ShipHouseAction");
        Register(11901, 11999, "ShopAction");
    }

    /// <summary>
    /// Adds a range; actionClass is a class of this assembly, or an assembly-qualified name.
    /// </summary>
    public static void Register(int first, int last, string actionClass)
    {
        Entry entry = new Entry();
        entry.first = first;
        entry.last = last;
        entry.action = actionClass;
        table.Add(entry);
    }

    public static void Dispatch(ushort msgId, ByteBuffer body)
    {
        Entry entry = table.Find(e => msgId >= e.first && msgId <= e.last);
        if (entry == null)
        {
            Debug.LogWarning("No Action takes message " + msgId);
            return;
        }
        if (!entry.resolved)
        {
            Type type = Type.GetType(entry.action);
            if (type != null)
            {
                entry.getInstance = type.GetMethod("GetInstance", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
                entry.processMessage = type.GetMethod("ProcessMessage", new Type[] { typeof(ushort), typeof(ByteBuffer) });
            }
            entry.resolved = true;
        }
        if (entry.getInstance == null || entry.processMessage == null)
        {
            Debug.LogWarning(entry.action + " is not in the build: message " + msgId + " dropped");
            return;
        }
        try
        {
            entry.processMessage.Invoke(entry.getInstance.Invoke(null, null), new object[] { msgId, body });
        }
        catch (TargetInvocationException e)
        {
            // As Unity logs an exception thrown in Update; the next messages still go through.
            Debug.LogError(entry.action + " failed on message " + msgId + ": " + e.InnerException);
        }
    }
}
