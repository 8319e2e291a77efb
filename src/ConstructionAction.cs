using Util;

/// <summary>
/// Home-base building requests and replies: requests on odd ids from 42301, replies on the next
/// even id. kind 1 is a building of the base.
/// </summary>
public class ConstructionAction : IAction
{
    private static ConstructionAction instance = null;
    public static ConstructionAction GetInstance()
    {
        if (instance == null)
            instance = new ConstructionAction();
        return instance;
    }

    private ConstructionController constructionController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 42302:
                OnApplyAllBuilding(readBytes);
                break;
            case 42304:
                OnApplyLevelUp(readBytes);
                break;
            case 42306:
                OnFinishLevelUp(readBytes);
                break;
            case 42312:
                OnInstituteProject(readBytes);
                break;
            default:
                break;
        }
    }

    public void ApplyAllBuilding()
    {
        GameClientNet.NetMsg.SendMsg(42301, new ByteBuffer());
    }

    /// <summary>
    /// byte count, per building: byte id, then its state (Construction.ReadData).
    /// </summary>
    public void OnApplyAllBuilding(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            byte id;
            readBytes.ReadByte(out id);
            constructionController.OnBuildingData(id, readBytes);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// payMode 0 pays with the upgrade's currencies, 1 with diamonds.
    /// </summary>
    public void ApplyLevelUp(byte kind, byte id, byte payMode)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(kind);
        buffer.WriteByte(id);
        buffer.WriteByte(payMode);
        GameClientNet.NetMsg.SendMsg(42303, buffer);
    }

    /// <summary>
    /// byte id, int32 infoId, int32 seconds of the upgrade.
    /// </summary>
    public void OnApplyLevelUp(ByteBuffer readBytes)
    {
        byte id;
        int infoId, seconds;
        readBytes.ReadByte(out id);
        readBytes.ReadInt32(out infoId);
        readBytes.ReadInt32(out seconds);
        constructionController.OnLevelUpStart(id, infoId, seconds);
    }

    /// <summary>
    /// payMode 1 finishes at once for diamonds; 0 reports a countdown that ran out.
    /// </summary>
    public void FinishLevelUp(byte kind, byte id, byte payMode)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(kind);
        buffer.WriteByte(id);
        buffer.WriteByte(payMode);
        GameClientNet.NetMsg.SendMsg(42305, buffer);
    }

    /// <summary>
    /// byte id, int32 the new level's infoId.
    /// </summary>
    public void OnFinishLevelUp(ByteBuffer readBytes)
    {
        byte id;
        int infoId;
        readBytes.ReadByte(out id);
        readBytes.ReadInt32(out infoId);
        constructionController.OnLevelUpFinish(id, infoId);
    }

    private InstituteController instituteController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; }
    }

    // The institute is a building of the base: its requests share this Action (42311-42319), all
    // answered by 42312 with the projects that changed.
    public void ApplyInstituteProject()
    {
        GameClientNet.NetMsg.SendMsg(42311, new ByteBuffer());
    }

    public void ApplyResearchProject(byte type, byte payMode)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(type);
        buffer.WriteByte(payMode);
        GameClientNet.NetMsg.SendMsg(42313, buffer);
    }

    public void ApplyCancelResearch(byte type)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(type);
        GameClientNet.NetMsg.SendMsg(42315, buffer);
    }

    public void ApplyCompleteResearch(byte type, bool byDiamond)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(type);
        buffer.WriteByte((byte)(byDiamond ? 1 : 0));
        GameClientNet.NetMsg.SendMsg(42317, buffer);
    }

    /// <summary>
    /// byte count, per project: uint16 infoId, byte state (0 idle, 1 researching, 2 waiting),
    /// int32 seconds left.
    /// </summary>
    public void OnInstituteProject(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            ushort infoId;
            byte state;
            int seconds;
            readBytes.ReadUInt16(out infoId);
            readBytes.ReadByte(out state);
            readBytes.ReadInt32(out seconds);
            instituteController.OnProjectState(infoId, state, seconds);
        }
    }
}
