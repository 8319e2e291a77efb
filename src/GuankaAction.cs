using System.Collections.Generic;
using Util;

/// <summary>
/// Stages with the server: the stages opened and their stars (43002, sent at login), the end of a
/// stage fight with its rewards (43003/43004), a stage newly opened (43006) and a new scene of the
/// world map (43008).
/// </summary>
public class GuankaAction : IAction
{
    public const ushort GUANKA_LIST = 43002;
    public const ushort GUANKA_END = 43003;
    public const ushort GUANKA_END_REPLY = 43004;
    public const ushort NEW_GUANKA = 43006;
    public const ushort NEW_SCENE = 43008;
    private static GuankaAction instance;

    public static GuankaAction GetInstance()
    {
        if (instance == null)
            instance = new GuankaAction();
        return instance;
    }

    GuankaController guankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
    }

    BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case GUANKA_LIST: OnGuankaList(readBytes); break;
            case GUANKA_END_REPLY: OnGuankaEnd(readBytes); break;
            case NEW_GUANKA: NewGuanka(readBytes); break;
            case NEW_SCENE: NewScene(readBytes); break;
        }
    }

    /// <summary>
    /// int16 count, then per stage: int16 id, byte stars.
    /// </summary>
    public void OnGuankaList(ByteBuffer readBytes)
    {
        short count;
        readBytes.ReadInt16(out count);
        for (int i = 0; i < count; i++)
        {
            short id;
            byte star;
            readBytes.ReadInt16(out id);
            readBytes.ReadByte(out star);
            guankaController.OpenGuanka(id, star);
        }
    }

    public void GuankaEnd(short mapId, byte starNum, byte isJump)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(mapId);
        buffer.WriteByte(starNum);
        buffer.WriteByte(isJump);
        GameClientNet.NetMsg.SendMsg(GUANKA_END, buffer);
    }

    /// <summary>
    /// int16 stage, byte stars, int32 player exp, int32 captain exp, byte item count (int32 id,
    /// int32 num), byte currency count (byte type, int32 amount); then the report is shown.
    /// </summary>
    public void OnGuankaEnd(ByteBuffer readBytes)
    {
        short id;
        byte star;
        int exp, captainExp;
        readBytes.ReadInt16(out id);
        readBytes.ReadByte(out star);
        readBytes.ReadInt32(out exp);
        readBytes.ReadInt32(out captainExp);
        BattleController bc = battleController;
        bc.ExpNum = exp;
        guankaController.captainExp = captainExp;
        guankaController.OpenGuanka(id, star);
        bc.Goods.Clear();
        byte itemCount;
        readBytes.ReadByte(out itemCount);
        for (int i = 0; i < itemCount; i++)
        {
            int itemId, num;
            readBytes.ReadInt32(out itemId);
            readBytes.ReadInt32(out num);
            bc.Goods[itemId] = num;
        }
        ReadCurrencyRewards(bc, readBytes);
        PanelManager.GetInstance().ShowPanel(Config.BattleReportPanel, false, true);
    }

    // The currencies a battle end pays: count, then (type byte, amount int) pairs.
    public static void ReadCurrencyRewards(BattleController bc, ByteBuffer readBytes)
    {
        bc.Reward_Currency.Clear();
        byte currencyCount;
        readBytes.ReadByte(out currencyCount);
        for (int i = 0; i < currencyCount; i++)
        {
            byte type;
            int amount;
            readBytes.ReadByte(out type);
            readBytes.ReadInt32(out amount);
            Currency c = new Currency();
            c.type = (Currency.CURRENCY_TYPE)type;
            c.restAmount = amount;
            bc.Reward_Currency.Add(c);
        }
    }

    /// <summary>
    /// int16 id of the stage just opened.
    /// </summary>
    public void NewGuanka(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        guankaController.OpenGuanka(id, 0);
    }

    /// <summary>
    /// int16 id of the first stage of a new scene: the world map shows it next time.
    /// </summary>
    public void NewScene(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        guankaController.newSceneInfo = GuankaPool.GetInstance().GetGuankaInfo(id);
        guankaController.NeedShowWorldMap = guankaController.newSceneInfo != null;
        guankaController.OpenGuanka(id, 0);
    }
}
