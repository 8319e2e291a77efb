/*
 * Exchanges guild stage data with the server and fills GuildGuankaController. ProcessMessage
 * routes the two replies by id: the info reply rebuilds the controller's stage list, current stage
 * and enemy ship list, and the end-battle reply stores the damage on BattleController and opens
 * the report panel. ApplyInfo sends an empty request, and ApplyEndBattle sends a stage id with
 * each ship's slot and RestHp.
 */
using System.Collections.Generic;
using Util;

/// <summary>
/// Guild stages with the server: their states and the current stage's enemy fleet (43101/43102),
/// and the health left on each enemy ship after a fight (43103/43104: the damage done).
/// </summary>
public class GuildGuankaAction : IAction
{
    public const ushort INFO = 43101;
    public const ushort INFO_REPLY = 43102;
    public const ushort END_BATTLE = 43103;
    public const ushort END_BATTLE_REPLY = 43104;
    private static GuildGuankaAction instance;

    /// <summary>
    /// The instance is created on the first call and reused after that.
    /// </summary>
    public static GuildGuankaAction GetInstance()
    {
        if (instance == null)
            instance = new GuildGuankaAction();
        return instance;
    }

    GuildGuankaController controller
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Message ids other than the two replies are ignored.
        switch (msgId)
        {
            case INFO_REPLY: OnApplyInfo(readBytes); break;
            case END_BATTLE_REPLY: OnApplyEndBattle(readBytes); break;
        }
    }

    public void ApplyInfo()
    {
        GameClientNet.NetMsg.SendMsg(INFO, new ByteBuffer());
    }

    /// <summary>
    /// byte stage count, per stage: int16 id, byte state, byte hp percent; then byte ship count,
    /// per ship: int32 warship id, byte slot, int32 hp, int32 hp volume, int32 fight power.
    /// </summary>
    public void OnApplyInfo(ByteBuffer readBytes)
    {
        GuildGuankaController c = controller;
        // Clearing before reading makes each reply replace the old stages rather than add to them;
        // curGuankaData stays null when no stage has state 0.
        c.GuankaList.Clear();
        c.curGuankaData = null;
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            GuildGuankaController.GuankaData data = new GuildGuankaController.GuankaData();
            short id;
            byte hp;
            readBytes.ReadInt16(out id);
            readBytes.ReadByte(out data.State);
            readBytes.ReadByte(out hp);
            data.id = id;
            data.hp = hp;
            c.GuankaList.Add(data);
            // Only the first stage with state 0 becomes current; with states 1, 1, 0, 0 the third
            // stage is picked.
            if (c.curGuankaData == null && data.State == 0)
                c.curGuankaData = data;
        }
        c.EnemyShipList.Clear();
        WarshipController wc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        byte ships;
        readBytes.ReadByte(out ships);
        for (int i = 0; i < ships; i++)
        {
            GuildGuankaShip s = new GuildGuankaShip();
            byte pos;
            readBytes.ReadInt32(out s.infoId);
            readBytes.ReadByte(out pos);
            readBytes.ReadInt32(out s.hp);
            readBytes.ReadInt32(out s.hpVolume);
            readBytes.ReadInt32(out s.mFightPower);
            s.pos = pos;
            // RestHp starts equal to the health read, so a ship that is unchanged before
            // ApplyEndBattle sends back the server's own value.
            s.RestHp = s.hp;
            s.ship = wc.NewWarShip(s.infoId, null);
            // NewWarShip can return null, and then the ship stays in the list without default
            // units.
            if (s.ship != null)
                s.ship.GetUnitCollection().InitDefaultUnit();
            c.EnemyShipList.Add(s);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyEndBattle(short guankaId, List<GuildGuankaShip> ships)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(guankaId);
        // The count and each slot are cast to byte, so only their low 8 bits are sent.
        buffer.WriteByte((byte)ships.Count);
        foreach (GuildGuankaShip s in ships)
        {
            // Ships are identified by the same byte slot that OnApplyInfo reads.
            buffer.WriteByte((byte)s.pos);
            buffer.WriteInt32(s.RestHp);
        }
        GameClientNet.NetMsg.SendMsg(END_BATTLE, buffer);
    }

    /// <summary>
    /// int32 damage done; the report follows.
    /// </summary>
    public void OnApplyEndBattle(ByteBuffer readBytes)
    {
        int damage;
        readBytes.ReadInt32(out damage);
        BattleController bc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        bc.DamageValue = damage;
        PanelManager.GetInstance().ShowPanel(Config.BattleReportPanel, false, true);
    }
}
