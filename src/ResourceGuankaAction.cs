/*
 * Keeps the resource-stage exchange with the server. It sends requests for fights left, wins and
 * losses, and reads the replies that come back through ProcessMessage. The per-kind counts of
 * fights left live in leftTimes, indexed by the kind byte the server sends. Any reply refreshes or
 * opens a panel. A request and its reply are separate calls, so a screen sees new data only after
 * the matching reply arrives.
 */
using Util;

/// <summary>
/// Resource stages with the server: the fights left today for a kind (43201/43202), and a won
/// (43203/43204: the rewards) or lost (43205/43206) fight.
/// </summary>
public class ResourceGuankaAction : IAction
{
    public const ushort INFO = 43201;
    public const ushort INFO_REPLY = 43202;
    public const ushort SUCCESS = 43203;
    public const ushort SUCCESS_REPLY = 43204;
    public const ushort FAIL = 43205;
    public const ushort FAIL_REPLY = 43206;
    /// <summary>
    /// Created on first use by GetInstance and shared by every caller.
    /// </summary>
    private static ResourceGuankaAction instance;
    /// <summary>
    /// Indexed by stage kind. Kinds 0 to 3 fit, and a reply for a higher kind is dropped in
    /// OnApplyInfo.
    /// </summary>
    public int[] leftTimes = new int[4];

    public static ResourceGuankaAction GetInstance()
    {
        if (instance == null)
            instance = new ResourceGuankaAction();
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case INFO_REPLY: OnApplyInfo(readBytes); break;
            case SUCCESS_REPLY: OnBattleEnd(readBytes); break;
            // A lost fight carries no reward data, so the report opens without reading the buffer.
            case FAIL_REPLY: PanelManager.GetInstance().ShowPanel(Config.BattleReportPanel, false, true); break;
        }
    }

    public void ApplyInfo(byte type)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(type);
        GameClientNet.NetMsg.SendMsg(INFO, buffer);
    }

    /// <summary>
    /// byte kind, byte fights left.
    /// </summary>
    public void OnApplyInfo(ByteBuffer readBytes)
    {
        // The two bytes must be read in this order, because the kind comes first.
        byte type, left;
        readBytes.ReadByte(out type);
        readBytes.ReadByte(out left);
        // For example, kind 2 with 5 left sets leftTimes[2] = 5, while kind 7 would leave the
        // array unchanged.
        if (type < leftTimes.Length)
            leftTimes[type] = left;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyBattleSucess(int type, int id)
    {
        Send(SUCCESS, type, id);
    }

    public void ApplyBattleFaild(int type, int id)
    {
        Send(FAIL, type, id);
    }

    private void Send(ushort msgId, int type, int id)
    {
        ByteBuffer buffer = new ByteBuffer();
        // Only the low 8 bits of type go on the wire, so 258 would be sent as 2.
        buffer.WriteByte((byte)type);
        buffer.WriteInt32(id);
        GameClientNet.NetMsg.SendMsg(msgId, buffer);
    }

    /// <summary>
    /// byte currency count, then per currency: byte type, int32 amount; the report follows.
    /// </summary>
    public void OnBattleEnd(ByteBuffer readBytes)
    {
        BattleController bc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        // The currency rewards are read into the battle controller before the report opens, so the
        // panel can show them.
        GuankaAction.ReadCurrencyRewards(bc, readBytes);
        PanelManager.GetInstance().ShowPanel(Config.BattleReportPanel, false, true);
    }
}
