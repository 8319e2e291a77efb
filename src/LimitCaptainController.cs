using GameClientNet;
using UnityEngine;
using Util;

/// <summary>
/// Limited captain (event 19) and limited ship (event 29) offers, ids 44201-44299. The controller
/// takes its own replies: GetInstance hands the dispatcher the current player's handler.
/// </summary>
public class LimitCaptainController : IHandler, IAction
{
    /// <summary>
    /// What is on offer (an officer or warship info id), its price, buys done and time left.
    /// </summary>
    public class LimitOffer
    {
        public int infoId;
        public int price;
        public byte buyCount;
        public MyTime leftTime;
    }

    public const ushort MSG_LIMIT_CAPTAIN = 44201;
    public const ushort MSG_LIMIT_CAPTAIN_RESP = 44202;
    public const ushort MSG_LIMIT_SHIP = 44203;
    public const ushort MSG_LIMIT_SHIP_RESP = 44204;

    private bool isInitFinish = false;

    public LimitOffer captainOffer;
    public LimitOffer shipOffer;

    public static LimitCaptainController GetInstance()
    {
        return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LimitCaptain) as LimitCaptainController;
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.LimitCaptain;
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
        switch (msgId)
        {
            case MSG_LIMIT_CAPTAIN_RESP:
                captainOffer = ReadOffer(readBytes, captainOffer);
                break;
            case MSG_LIMIT_SHIP_RESP:
                shipOffer = ReadOffer(readBytes, shipOffer);
                break;
            default:
                Debug.Log("Not found msgid " + msgId);
                return;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyLimitCaptainData()
    {
        NetMsg.SendMsg(MSG_LIMIT_CAPTAIN, null);
    }

    public void ApplyLimitShipData()
    {
        NetMsg.SendMsg(MSG_LIMIT_SHIP, null);
    }

    /// <summary>
    /// Wire: Int32 info id, Int32 price, byte buys done, Int32 seconds left.
    /// </summary>
    private static LimitOffer ReadOffer(ByteBuffer readBytes, LimitOffer old)
    {
        LimitOffer offer = new LimitOffer();
        readBytes.ReadInt32(out offer.infoId);
        readBytes.ReadInt32(out offer.price);
        readBytes.ReadByte(out offer.buyCount);
        int seconds;
        readBytes.ReadInt32(out seconds);
        TimeManager tm = TimeManager.GetInstance();
        if (tm != null)
        {
            if (old != null && old.leftTime != null)
            {
                tm.RemoveTime(old.leftTime);
            }
            offer.leftTime = tm.AddTime(seconds);
        }
        return offer;
    }
}
