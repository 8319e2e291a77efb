/*
 * Sends the four academy requests to the server and turns each reply into data on the player's
 * School handler. Every request but the special recruit goes out with an empty buffer; the special
 * recruit carries one byte, the recruit type. ProcessMessage matches a reply id to its parser, and
 * each parser reads fields in the exact order the server writes them. The handler is fetched from
 * the current player when a reply is parsed, so a player with a School handler must exist by then.
 */
using System.Collections.Generic;
using Util;

/// <summary>
/// Academy requests and replies: requests on odd ids from 42101, replies on the next even id.
/// </summary>
public class SchoolAction : IAction
{
    private static SchoolAction instance = null;
    /// <summary>
    /// Created on the first call and reused after that.
    /// </summary>
    public static SchoolAction GetInstance()
    {
        if (instance == null)
            instance = new SchoolAction();
        return instance;
    }

    /// <summary>
    /// Looked up again on every access instead of being cached.
    /// </summary>
    private SchoolHandler schoolHandler
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 42102:
                OnApplyRecruitCost(readBytes);
                break;
            case 42104:
                OnApplyLeightenPosition(readBytes);
                break;
            case 42106:
                OnApplyEmployedSailors(readBytes);
                break;
            case 42108:
                OnApplySpecialRecruit(readBytes);
                break;
            // Any other id is ignored.
            default:
                break;
        }
    }

    public void ApplyRecruitCost()
    {
        GameClientNet.NetMsg.SendMsg(42101, new ByteBuffer());
    }

    /// <summary>
    /// byte count, then per tier: byte type, int32 gold, uint16 one and ten recruit diamonds.
    /// </summary>
    public void OnApplyRecruitCost(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        List<CaptainRecruitCostData> list = new List<CaptainRecruitCostData>();
        // A count of zero passes an empty list to the handler.
        for (int i = 0; i < count; i++)
        {
            CaptainRecruitCostData data = new CaptainRecruitCostData();
            // The four reads fill the fields in place and must keep this order; one out of place
            // shifts every later field and tier.
            readBytes.ReadByte(out data.typeIndex);
            readBytes.ReadInt32(out data.costGold);
            readBytes.ReadUInt16(out data.oneCostDiamond);
            readBytes.ReadUInt16(out data.tenCostDiamond);
            list.Add(data);
        }
        schoolHandler.SetRecruitCost(list);
    }

    public void ApplyLeightenPosition()
    {
        GameClientNet.NetMsg.SendMsg(42103, new ByteBuffer());
    }

    /// <summary>
    /// byte count, per tier: byte type, byte lit sign; then int32 free diamond recruits, byte
    /// chance bar value.
    /// </summary>
    public void OnApplyLeightenPosition(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        List<CaptainLightenData> list = new List<CaptainLightenData>();
        for (int i = 0; i < count; i++)
        {
            CaptainLightenData data = new CaptainLightenData();
            readBytes.ReadByte(out data.lightenTypeId);
            readBytes.ReadByte(out data.lightenSign);
            list.Add(data);
        }
        // These two values come after the last tier, so they can be read only once the whole loop
        // has run.
        int freeNum;
        byte slider;
        readBytes.ReadInt32(out freeNum);
        readBytes.ReadByte(out slider);
        // Stored before SetLightenData is called, so they are already current when it runs.
        schoolHandler.dimFreeNum = freeNum;
        schoolHandler.NowSliderValue = slider;
        schoolHandler.SetLightenData(list);
    }

    public void ApplyEmployedSailors()
    {
        GameClientNet.NetMsg.SendMsg(42105, new ByteBuffer());
    }

    /// <summary>
    /// uint16 count, per sailor: int32 id, uint16 infoId, byte level.
    /// </summary>
    public void OnApplyEmployedSailors(ByteBuffer readBytes)
    {
        ushort count;
        // This count is a uint16, where the other replies use a byte, so it allows up to 65535
        // sailors.
        readBytes.ReadUInt16(out count);
        List<SailorData> list = new List<SailorData>();
        for (int i = 0; i < count; i++)
            list.Add(ReadSailor(readBytes));
        schoolHandler.SetEmployedSailors(list);
    }

    /// <summary>
    /// Shared by the employed-sailor and special-recruit replies; it reads 7 bytes per sailor (4 +
    /// 2 + 1).
    /// </summary>
    private SailorData ReadSailor(ByteBuffer readBytes)
    {
        SailorData sailor = new SailorData();
        readBytes.ReadInt32(out sailor.id);
        readBytes.ReadUInt16(out sailor.infoId);
        readBytes.ReadByte(out sailor.currentLv);
        return sailor;
    }

    /// <summary>
    /// The reply to this request begins with the same recruit type byte.
    /// </summary>
    public void ApplySpecialRecruit(byte recruitType)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(recruitType);
        GameClientNet.NetMsg.SendMsg(42107, buffer);
    }

    /// <summary>
    /// byte recruit type, byte captain count and captains, byte sailor count and sailors, int32
    /// free diamond recruits left, byte chance bar value.
    /// </summary>
    public void OnApplySpecialRecruit(ByteBuffer readBytes)
    {
        byte recruitType, count;
        readBytes.ReadByte(out recruitType);
        readBytes.ReadByte(out count);
        List<Officer> captains = new List<Officer>();
        // Each captain's bytes are consumed by OfficerAction's reader, so that reader's layout
        // fixes where the sailor count starts.
        for (int i = 0; i < count; i++)
            captains.Add(OfficerAction.GetInstance().ReadOfficer(readBytes));
        // The same variable is reused for the sailor count.
        readBytes.ReadByte(out count);
        List<SailorData> sailors = new List<SailorData>();
        for (int i = 0; i < count; i++)
            sailors.Add(ReadSailor(readBytes));
        int freeNum;
        byte slider;
        readBytes.ReadInt32(out freeNum);
        readBytes.ReadByte(out slider);
        schoolHandler.dimFreeNum = freeNum;
        schoolHandler.NowSliderValue = slider;
        schoolHandler.OnRecruit(captains, sailors);
    }
}
