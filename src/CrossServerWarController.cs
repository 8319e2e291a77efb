/*
 * Runs the cross-server war both as a handler on the player and as a message action. Each Apply
 * method sends a request, and ProcessMessage reads the reply: the enemy list, the score or the
 * chat lines. Each reply replaces the earlier state, and the current panel is refreshed after
 * every message. selectEnemy is kept across refreshes while its player id is still on offer, and
 * ApplyEndFight reports that id to the server.
 */
using System.Collections.Generic;
using Util;

/// <summary>
/// The cross-server war: the enemies on offer (43501/43502), the one chosen to fight, the result of
/// a fight (43503/43504) and the war's chat (43505/43506).
/// </summary>
public class CrossServerWarController : IHandler, IAction
{
    public const ushort REFRESH_ENEMY = 43501;
    public const ushort REFRESH_ENEMY_REPLY = 43502;
    public const ushort END_FIGHT = 43503;
    public const ushort END_FIGHT_REPLY = 43504;
    public const ushort CHAT_DATA = 43505;
    public const ushort CHAT_DATA_REPLY = 43506;
    private Player player;
    private List<CrossServerWarPlayerData> enemyList = new List<CrossServerWarPlayerData>();
    /// <summary>
    /// Set by OnRefreshEnemy and by outside callers. ApplyEndFight sends this enemy's id.
    /// </summary>
    public CrossServerWarPlayerData selectEnemy;
    public List<string> chatList = new List<string>();
    public int score;

    public static CrossServerWarController GetInstance()
    {
        return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossServerWar) as CrossServerWarController;
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.CrossServerWar;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public List<CrossServerWarPlayerData> GetEnemyList()
    {
        return enemyList;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case REFRESH_ENEMY_REPLY: OnRefreshEnemy(readBytes); break;
            // The score reply is a single int32 read straight into the field.
            case END_FIGHT_REPLY: readBytes.ReadInt32(out score); break;
            case CHAT_DATA_REPLY: OnCrossServerChatData(readBytes); break;
        }
        // Runs for every message id, including ids the switch does not handle.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyRefreshEnemy()
    {
        // The request has no body; only the id is sent.
        GameClientNet.NetMsg.SendMsg(REFRESH_ENEMY, new ByteBuffer());
    }

    /// <summary>
    /// byte count, then per enemy: int32 id, string name, int32 fight power, byte ship count,
    /// int32 warship id each.
    /// </summary>
    public void OnRefreshEnemy(ByteBuffer readBytes)
    {
        // The enemy list is rebuilt on each reply, not appended to.
        enemyList.Clear();
        WarshipController wc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            CrossServerWarPlayerData data = new CrossServerWarPlayerData();
            readBytes.ReadInt32(out data.playerId);
            readBytes.ReadStringByInt16(out data.PlayerName);
            readBytes.ReadInt32(out data.fightPower);
            byte ships;
            readBytes.ReadByte(out ships);
            for (int j = 0; j < ships; j++)
            {
                int shipId;
                readBytes.ReadInt32(out shipId);
                // Ship ids for which NewWarShip returns null are skipped. Their int32 has already
                // been read, so the buffer stays aligned.
                AbsWarship ship = wc.NewWarShip(shipId, null);
                if (ship == null)
                    continue;
                ship.GetUnitCollection().InitDefaultUnit();
                data.GetShipList().Add(ship);
            }
            enemyList.Add(data);
        }
        // For example, if enemy 7 is selected and the new list holds 3 and 7, the old object for 7
        // is kept rather than the new entry. If 7 is gone, the first enemy is selected, or null
        // when the list is empty.
        if (selectEnemy == null || !enemyList.Exists(e => e.playerId == selectEnemy.playerId))
            selectEnemy = enemyList.Count > 0 ? enemyList[0] : null;
    }

    public void ApplyEndFight(int myHp, int enemyHp)
    {
        ByteBuffer buffer = new ByteBuffer();
        // Sends 0 when no enemy is selected.
        buffer.WriteInt32(selectEnemy != null ? selectEnemy.playerId : 0);
        buffer.WriteInt32(myHp);
        buffer.WriteInt32(enemyHp);
        GameClientNet.NetMsg.SendMsg(END_FIGHT, buffer);
    }

    public void ApplyCrossServerChatData()
    {
        GameClientNet.NetMsg.SendMsg(CHAT_DATA, new ByteBuffer());
    }

    /// <summary>
    /// byte count, then a string per line.
    /// </summary>
    public void OnCrossServerChatData(ByteBuffer readBytes)
    {
        // Each chat reply replaces every earlier line.
        chatList.Clear();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            string line;
            readBytes.ReadStringByInt16(out line);
            chatList.Add(line);
        }
    }
}
