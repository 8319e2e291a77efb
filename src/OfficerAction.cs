/*
 * Sends captain requests and decodes the replies into the current player's OfficerHandler.
 * ProcessMessage routes each reply id to its On method. Each On method reads its fields in the
 * exact wire order, updates the handler and refreshes the open panel. ReadOfficer and ReadConsumed
 * are shared by several replies, and SendConsume builds the body of both promotion requests. Ids
 * the switch does not list are ignored.
 */
using System.Collections.Generic;
using Util;

/// <summary>
/// Captain requests and replies. Requests go out on odd ids (42001…), replies come back on the
/// next even id.
/// </summary>
public class OfficerAction : IAction
{
    private static OfficerAction instance = null;
    public static OfficerAction GetInstance()
    {
        if (instance == null)
            instance = new OfficerAction();
        return instance;
    }

    /// <summary>
    /// The handler is looked up on every use rather than kept, so it always belongs to the current
    /// player.
    /// </summary>
    private OfficerHandler officerHandler
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 42002:
                OnApplyAllOfficer(readBytes);
                break;
            case 42004:
                OnApplyCaptainPromote(readBytes);
                break;
            case 42006:
                OnUpgradeStar(readBytes);
                break;
            case 42008:
                OnApplyFireCapForGoods(readBytes);
                break;
            case 42010:
                OnOfficerExp(readBytes);
                break;
            case 42012:
                OnNewOfficer(readBytes);
                break;
            case 42014:
                OnPromoteRank(readBytes);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// One captain: int32 id, int16 infoId, byte level, int32 exp, byte star, byte promotion
    /// star, byte learnLv, byte rankLv, then its skills.
    /// </summary>
    public Officer ReadOfficer(ByteBuffer readBytes)
    {
        // Fields are read in wire order, so reordering these reads shifts every field after them.
        int id, exp;
        short infoId;
        readBytes.ReadInt32(out id);
        readBytes.ReadInt16(out infoId);
        // id and infoId come first on the wire, so the Officer can be created before its other
        // fields are filled in.
        Officer officer = officerHandler.NewOfficer(id, infoId);
        readBytes.ReadByte(out officer.level);
        readBytes.ReadInt32(out exp);
        officer.currentExp = exp;
        // The Last values start equal to the current level and exp.
        officer.LastLv = officer.level;
        officer.LastExp = exp;
        readBytes.ReadByte(out officer.star);
        readBytes.ReadByte(out officer.promotionStarlv);
        readBytes.ReadByte(out officer.learnLv);
        readBytes.ReadByte(out officer.rankLv);
        // The skill list follows in the same buffer; AddReceiveSkill reads it from there.
        officer.AddReceiveSkill(readBytes);
        return officer;
    }

    public void ApplyAllOfficer()
    {
        // The request has an empty body; the reply, 42002, carries the whole list.
        GameClientNet.NetMsg.SendMsg(42001, new ByteBuffer());
    }

    public void OnApplyAllOfficer(ByteBuffer readBytes)
    {
        ushort count;
        // The uint16 count allows at most 65535 captains in one reply.
        readBytes.ReadUInt16(out count);
        List<Officer> list = new List<Officer>();
        for (int i = 0; i < count; i++)
            list.Add(ReadOfficer(readBytes));
        // The handler's list is replaced as a whole, not merged.
        officerHandler.SetOfficerList(list);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyCaptainPromote(int officerId, List<int> consumeIds)
    {
        SendConsume(42003, officerId, consumeIds);
    }

    // int32 captain id, uint16 count and the ids of the captains it consumes.
    private static void SendConsume(int msgId, int officerId, List<int> consumeIds)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(officerId);
        // The count goes out as uint16 ahead of the int32 ids.
        buffer.WriteUInt16((ushort)consumeIds.Count);
        foreach (int id in consumeIds)
            buffer.WriteInt32(id);
        GameClientNet.NetMsg.SendMsg(msgId, buffer);
    }

    /// <summary>
    /// int32 id, byte new promotion star, uint16 count and the consumed captains' ids.
    /// </summary>
    public void OnApplyCaptainPromote(ByteBuffer readBytes)
    {
        int id;
        byte starLv;
        readBytes.ReadInt32(out id);
        readBytes.ReadByte(out starLv);
        // ReadConsumed continues from the same buffer right after the star byte.
        officerHandler.OnCaptainPromote(id, starLv, ReadConsumed(readBytes));
    }

    // uint16 count and the consumed captains' ids.
    private static List<int> ReadConsumed(ByteBuffer readBytes)
    {
        ushort count;
        readBytes.ReadUInt16(out count);
        List<int> consumed = new List<int>();
        for (int i = 0; i < count; i++)
        {
            int cid;
            readBytes.ReadInt32(out cid);
            consumed.Add(cid);
        }
        return consumed;
    }

    /// <summary>
    /// Opens the captain's next skill.
    /// </summary>
    public void UpgradeStar(int officerId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(officerId);
        GameClientNet.NetMsg.SendMsg(42005, buffer);
    }

    public void OnUpgradeStar(ByteBuffer readBytes)
    {
        int id;
        byte star;
        readBytes.ReadInt32(out id);
        readBytes.ReadByte(out star);
        Officer officer = officerHandler.GetOfficer(id);
        // For an unknown captain the reply is ignored and its skill bytes stay unread.
        if (officer == null)
            return;
        officer.star = star;
        officer.AddReceiveSkill(readBytes);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyFireCapForGoods(List<int> officerIds)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16((ushort)officerIds.Count);
        foreach (int id in officerIds)
            buffer.WriteInt32(id);
        GameClientNet.NetMsg.SendMsg(42007, buffer);
    }

    public void OnApplyFireCapForGoods(ByteBuffer readBytes)
    {
        ushort count;
        readBytes.ReadUInt16(out count);
        for (int i = 0; i < count; i++)
        {
            int id;
            readBytes.ReadInt32(out id);
            // RemoveOfficer also takes the captain out of every selection list.
            officerHandler.RemoveOfficer(id);
        }
        // The dismissal selection is emptied once the server has confirmed it.
        officerHandler.SelectCapList.Clear();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// int32 id, byte level, int32 exp: keeps the old values for the exp animation.
    /// </summary>
    public void OnOfficerExp(ByteBuffer readBytes)
    {
        int id, exp;
        byte level;
        readBytes.ReadInt32(out id);
        readBytes.ReadByte(out level);
        readBytes.ReadInt32(out exp);
        Officer officer = officerHandler.GetOfficer(id);
        if (officer == null)
            return;
        // upgradeLevel is set only when the level rises; nothing here clears it.
        if (level > officer.level)
            officerHandler.upgradeLevel = true;
        officer.SetLevelAndExp(level, exp);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnNewOfficer(ByteBuffer readBytes)
    {
        // AddOfficer replaces any captain that has the same id.
        officerHandler.AddOfficer(ReadOfficer(readBytes));
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyPromoteRank(int officerId, List<int> consumeIds)
    {
        SendConsume(42013, officerId, consumeIds);
    }

    /// <summary>
    /// int32 id, byte learn level, byte rank, uint16 count and the consumed captains' ids.
    /// </summary>
    public void OnPromoteRank(ByteBuffer readBytes)
    {
        int id;
        byte learnLv, rankLv;
        readBytes.ReadInt32(out id);
        readBytes.ReadByte(out learnLv);
        readBytes.ReadByte(out rankLv);
        officerHandler.OnPromoteRank(id, learnLv, rankLv, ReadConsumed(readBytes));
    }
}
