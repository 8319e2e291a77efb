/*
 * Client side of the online-time reward exchange. GetPersistTimeData and GetRewards send empty
 * requests, and ProcessMessage routes the two replies to their readers. Both replies end with the
 * same two Int32 values, so OnGetRewards reads its result byte, shows the rewards, then hands the
 * rest of the buffer to OnGetPersistTimeData. The count and countdown live in the current player's
 * ActivityController, and the open panel is redrawn after every update.
 */
using GameClientNet;
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// Online-time rewards, ids 8901-8999: how many were taken and the seconds until the next.
/// </summary>
public class PersistTimeAction : IAction
{
    public const ushort MSG_PERSIST_DATA = 8901;
    public const ushort MSG_PERSIST_DATA_RESP = 8902;
    public const ushort MSG_GET_REWARD = 8903;
    public const ushort MSG_GET_REWARD_RESP = 8904;

    private static PersistTimeAction instance;

    public static PersistTimeAction GetInstance()
    {
        if (instance == null)
        {
            instance = new PersistTimeAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case MSG_PERSIST_DATA_RESP:
                OnGetPersistTimeData(readBytes);
                break;
            case MSG_GET_REWARD_RESP:
                OnGetRewards(readBytes);
                break;
            default:
                Debug.Log("Not found msgid " + msgId);
                break;
        }
    }

    public void GetPersistTimeData()
    {
        NetMsg.SendMsg(MSG_PERSIST_DATA, null);
    }

    /// <summary>
    /// Wire: Int32 rewards taken, Int32 seconds until the next one.
    /// </summary>
    public void OnGetPersistTimeData(ByteBuffer readBytes)
    {
        int taken;
        int seconds;
        readBytes.ReadInt32(out taken);
        readBytes.ReadInt32(out seconds);
        activityController.alreadyGetTheNumber = taken;
        activityController.onlineReward.currentTimeByDouble = seconds;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void GetRewards()
    {
        NetMsg.SendMsg(MSG_GET_REWARD, null);
    }

    /// <summary>
    /// Wire: byte result (1 given), Int32 rewards taken, Int32 seconds until the next one. The
    /// rewards given are those of the row just taken.
    /// </summary>
    public void OnGetRewards(ByteBuffer readBytes)
    {
        byte result;
        readBytes.ReadByte(out result);
        if (result == 1)
        {
            // The row is looked up before the count is overwritten, so alreadyGetTheNumber + 1 is
            // the row just claimed: with 3 rewards taken before, row 4's rewards are shown.
            LineRewardInfo info = PersistTimePool.GetlineRewardInfo(activityController.alreadyGetTheNumber + 1);
            if (info != null)
            {
                List<RewardData> rewards = new List<RewardData>();
                foreach (rewarData r in info.award.Values)
                {
                    RewardData data = new RewardData();
                    data.rewardType = r.rewardType;
                    data.rewardId = r.rewardId;
                    data.rewardCount = r.rewardCount;
                    rewards.Add(data);
                }
                TipManager.GetInstance().ShowAddItem(rewards);
            }
            MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        }
        // This runs whatever the result byte was, so a refused claim still refreshes the count and
        // countdown. The result byte must already be consumed for the two Int32 reads to line up.
        OnGetPersistTimeData(readBytes);
    }

    /// <summary>
    /// Looked up on every access rather than kept, so it always reflects the player GameManager
    /// holds at that moment.
    /// </summary>
    private ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }
}
