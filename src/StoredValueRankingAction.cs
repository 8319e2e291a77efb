/*
 * Requests the recharge ranking and stores the reply on a lazily created singleton.
 * GetStoreValueRankingData sends a request with no body. ProcessMessage passes the response to
 * OnGetStoreValueRankingData, which fills selfRank, selfValue and rankingList. It then refreshes
 * the current panel, which reads those fields.
 */
using GameClientNet;
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// Recharge ranking of the Top_up_Ranking event, ids 44001-44099; the ranking is kept here.
/// </summary>
public class StoredValueRankingAction : IAction
{
    public class RankingEntry
    {
        public int rank;
        public string name = string.Empty;
        public int value;
    }

    public const ushort MSG_RANKING = 44001;
    public const ushort MSG_RANKING_RESP = 44002;

    private static StoredValueRankingAction instance;

    public int selfRank;
    public int selfValue;
    public List<RankingEntry> rankingList = new List<RankingEntry>();

    public static StoredValueRankingAction f_instance
    {
        get
        {
            // The instance is created on first access, and the same one serves every later call,
            // so the ranking fields persist between requests.
            if (instance == null)
            {
                instance = new StoredValueRankingAction();
            }
            return instance;
        }
    }

    public static StoredValueRankingAction GetInstance()
    {
        return f_instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        if (msgId == MSG_RANKING_RESP)
        {
            OnGetStoreValueRankingData(readBytes);
        }
        else
        {
            Debug.Log("Not found msgid " + msgId);
        }
    }

    public void GetStoreValueRankingData()
    {
        NetMsg.SendMsg(MSG_RANKING, null);
    }

    /// <summary>
    /// Wire: Int32 own rank (0 unranked), Int32 own amount, byte count, then per entry Int32 rank,
    /// string name, Int32 amount.
    /// </summary>
    public void OnGetStoreValueRankingData(ByteBuffer readBytes)
    {
        readBytes.ReadInt32(out selfRank);
        readBytes.ReadInt32(out selfValue);
        // The list is cleared before the entries are read, so each reply replaces the previous
        // ranking instead of adding to it. The count is a single byte, so one reply holds at most
        // 255 entries.
        rankingList.Clear();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            RankingEntry entry = new RankingEntry();
            readBytes.ReadInt32(out entry.rank);
            readBytes.ReadStringByInt16(out entry.name);
            readBytes.ReadInt32(out entry.value);
            rankingList.Add(entry);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
