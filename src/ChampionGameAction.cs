using Util;

/// <summary>
/// Champion game with the server: entering (43301/43302: both teams and the bonuses), buying a
/// bonus (43303/43304) and a fight's result (43305/43306: the next opponent, or none).
/// </summary>
public class ChampionGameAction : IAction
{
    public const ushort ENTER = 43301;
    public const ushort ENTER_REPLY = 43302;
    public const ushort ADD_BUFF = 43303;
    public const ushort ADD_BUFF_REPLY = 43304;
    public const ushort FIGHT_END = 43305;
    public const ushort FIGHT_END_REPLY = 43306;
    private static ChampionGameAction instance;

    public static ChampionGameAction GetInstance()
    {
        if (instance == null)
            instance = new ChampionGameAction();
        return instance;
    }

    ChampionGameController controller
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case ENTER_REPLY: OnApplyEnter(readBytes); break;
            case ADD_BUFF_REPLY: OnAddBuff(readBytes); break;
            case FIGHT_END_REPLY: OnApplyFightEnd(readBytes); break;
        }
    }

    public void ApplyEnter()
    {
        GameClientNet.NetMsg.SendMsg(ENTER, new ByteBuffer());
    }

    /// <summary>
    /// My team, the enemy team (FightTeam.Read), byte bonus count, then per bonus: byte index, byte
    /// property type, int32 value held, int32 value one add gives, byte adds left, int32 cost.
    /// </summary>
    public void OnApplyEnter(ByteBuffer readBytes)
    {
        controller.myChampionGameTeam.Read(readBytes);
        controller.enemyChampionGameTeam.Read(readBytes);
        controller.addBuffVauleList.Clear();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            BuffVauleData data = new BuffVauleData();
            byte type;
            readBytes.ReadByte(out data.index);
            readBytes.ReadByte(out type);
            data.fightPropertyType = (FightPropertyType)type;
            readBytes.ReadInt32(out data.tVaule);
            readBytes.ReadInt32(out data.tCanValue);
            readBytes.ReadByte(out data.lastCount);
            readBytes.ReadInt32(out data.dim);
            controller.addBuffVauleList.Add(data);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void AddBuff(byte index)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(index);
        GameClientNet.NetMsg.SendMsg(ADD_BUFF, buffer);
    }

    /// <summary>
    /// byte index, int32 new value, byte adds left.
    /// </summary>
    public void OnAddBuff(ByteBuffer readBytes)
    {
        byte index, lastCount;
        int value;
        readBytes.ReadByte(out index);
        readBytes.ReadInt32(out value);
        readBytes.ReadByte(out lastCount);
        BuffVauleData data = controller.GetBuff(index);
        if (data != null)
        {
            data.tVaule = value;
            data.lastCount = lastCount;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyFightEnd(bool isWin, FightTeam myTeam)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte((byte)(isWin ? 1 : 0));
        myTeam.Write(buffer);
        GameClientNet.NetMsg.SendMsg(FIGHT_END, buffer);
    }

    /// <summary>
    /// byte 1 when another opponent follows, then that team.
    /// </summary>
    public void OnApplyFightEnd(ByteBuffer readBytes)
    {
        byte hasNext;
        readBytes.ReadByte(out hasNext);
        if (hasNext == 1)
            controller.enemyChampionGameTeam.Read(readBytes);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
