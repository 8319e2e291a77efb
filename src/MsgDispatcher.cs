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
        // One line per class that takes replies: an Action, or a controller that takes its own;
        // it needs a static GetInstance() and ProcessMessage(ushort, ByteBuffer). A request id is
        // odd and its reply the next even id. A new one takes a free block of 100 and adds its line.
        Register(1701, 1799, "BackpackAction");
        Register(2701, 2799, "GuideAction");
        Register(3001, 3099, "MailAction");
        Register(3401, 3499, "SystemOptionAction");
        Register(4001, 4099, "WarshipAction");
        Register(5301, 5399, "ArenaAction");
        Register(5401, 5499, "SailorAction");
        Register(5601, 5999, "ActivityAction");
        Register(6101, 6199, "WorldBossAction");
        // Ids LimitActivityAction does not take fall through to FundAction, which uses 6251-6299.
        Register(6201, 6299, "LimitActivityAction");
        Register(7101, 7199, "ArtBookAction");
        Register(8201, 8299, "ActiveRrewardAction");
        Register(8901, 8999, "PersistTimeAction");
        Register(10201, 10299, "ClimbingAction");
        Register(11501, 11599, "ShareMissionAction");
        Register(11601, 11699, "ShipBluePrintsAction");
        Register(11701, 11799, "ShipFactoryAction");
        Register(11901, 11999, "ShopAction");
        Register(41001, 41099, "PlayerAction");
        Register(42001, 42099, "OfficerAction");
        Register(42101, 42199, "SchoolAction");
        Register(42201, 42299, "ShipHouseAction");
        Register(42301, 42399, "ConstructionAction");
        Register(43001, 43099, "GuankaAction");
        Register(43101, 43199, "GuildGuankaAction");
        Register(43201, 43299, "ResourceGuankaAction");
        Register(43301, 43399, "ChampionGameAction");
        Register(43401, 43499, "CodeAction");
        Register(43501, 43599, "CrossServerWarController");
        Register(43601, 43699, "GuildWarManager");
        Register(44001, 44099, "StoredValueRankingAction");
        Register(44101, 44199, "VipController");
        Register(44201, 44299, "LimitCaptainController");
        Register(46001, 46099, "GuildAction");
        Register(46101, 46199, "ChatAction");
        Register(46201, 46299, "FriendAction");
        Register(46301, 46399, "CrossNationUnionWarAction");
        Register(46401, 46499, "MilitaryRankController");
        Register(46501, 46599, "MedalAction");
    }

    private static void Register(int first, int last, string actionClass)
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
                // GetInstance is a static method, or a static property as ShareMissionAction's is.
                entry.getInstance = type.GetMethod("GetInstance", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null)
                    ?? type.GetProperty("GetInstance", BindingFlags.Public | BindingFlags.Static)?.GetGetMethod();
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
