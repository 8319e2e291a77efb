using GameClientNet;
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// VIP level gifts of the VIP_GIFT event (ids 44101-44199). The controller takes its own replies:
/// GetInstance hands the dispatcher the current player's handler.
/// </summary>
public class VipController : IHandler, IAction
{
    public const ushort MSG_BUY_VIP_GIFT = 44101;
    public const ushort MSG_BUY_VIP_GIFT_RESP = 44102;

    private bool isInitFinish = false;

    public static VipController GetInstance()
    {
        return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.VIP) as VipController;
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.VIP;
    }

    public void Init(Player oPlayer)
    {
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        if (msgId == MSG_BUY_VIP_GIFT_RESP)
        {
            OnApplyBuyVipGift(readBytes);
        }
        else
        {
            Debug.Log("Not found msgid " + msgId);
        }
    }

    public void ApplyBuyVipGift(byte vipLv)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(vipLv);
        NetMsg.SendMsg(MSG_BUY_VIP_GIFT, buffer);
    }

    /// <summary>
    /// Wire: byte vip level, byte result (1 bought), byte reward count and rewards (byte type,
    /// UInt16 id, Int32 count).
    /// </summary>
    public void OnApplyBuyVipGift(ByteBuffer readBytes)
    {
        byte vipLv;
        byte result;
        readBytes.ReadByte(out vipLv);
        readBytes.ReadByte(out result);
        List<RewardData> rewards = new List<RewardData>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            RewardData data = new RewardData();
            readBytes.ReadByte(out data.rewardType);
            readBytes.ReadUInt16(out data.rewardId);
            readBytes.ReadInt32(out data.rewardCount);
            rewards.Add(data);
        }
        if (result == 1)
        {
            TipManager.GetInstance().ShowAddItem(rewards);
            MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
