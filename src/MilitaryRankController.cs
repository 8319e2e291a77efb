/*
 * Sends the ladder requests through NetMsg and decodes the matching replies in ProcessMessage.
 * Requests go out on odd ids and replies come back on the even id that follows. The rank reply
 * fills militaryRankData and mirrors it, with the local Player's details, into rankSelfData. The
 * opponent reply rebuilds enemyPlayerList, and both replies refresh the current panel. A fight
 * goes ApplyFight or ApplyPromoteFight, then OnApplyFight builds the enemy fleet and starts the
 * battle, then ApplyEndFight or ApplyEndPromoteFight reports the result, and OnApplyEndFight
 * stores the new rank and leaves the battle. Every reader must take the fields in exactly the
 * order they were sent.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClientNet;
using Util;

/// <summary>
/// The military rank ladder: the player's rank, the opponents on it and the fights against them.
/// It sends its own requests and takes their replies (ids 46401-46499), as there is no separate
/// Action for the ladder.
/// </summary>
public class MilitaryRankController : IHandler, IAction
{
    /// <summary>
    /// The player's own place on the ladder.
    /// </summary>
    public class MilitaryRankData
    {
        /// <summary>
        /// Starts at rank 1 until the first rank reply arrives.
        /// </summary>
        public byte militaryRankType = 1;
        public int ranking;
        public int exploit;
        public int promoteExploit;
        public byte fightTimes;
    }

    /// <summary>
    /// Init sets this at once, so the handler counts as ready without waiting for any reply.
    /// </summary>
    private bool isInitFinish = false;

    public MilitaryRankData militaryRankData = new MilitaryRankData();
    public MilitaryPlayerData rankSelfData = new MilitaryPlayerData();
    /// <summary>
    /// Set from outside this class and read by MilitaryRankPanel.ShowSpyOnTip.
    /// </summary>
    public MilitaryPlayerData selectPlayerData;
    public List<MilitaryPlayerData> enemyPlayerList = new List<MilitaryPlayerData>();
    /// <summary>
    /// Holds the robot flag of the last accepted fight reply.
    /// </summary>
    public bool isRobot;

    /// <summary>
    /// Set by ApplyFight and read by ApplyEndFight and GetFightMilitaryEnemyData. ApplyPromoteFight
    /// does not change it.
    /// </summary>
    private int fightEnemyId;
    /// <summary>
    /// The normal fight and the promotion fight each fill their own enemy fleet list.
    /// </summary>
    private List<AbsWarship> enemyShipList = new List<AbsWarship>();
    private List<AbsWarship> promoteEnemyShipList = new List<AbsWarship>();

    public static MilitaryRankController GetInstance()
    {
        return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.MILITARY_RANK;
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
            // 46406 builds a normal fight into enemyShipList, 46412 builds a promotion fight into
            // promoteEnemyShipList, and 46408 and 46410 are both end-of-fight replies. Any other
            // id is ignored.
            case 46402:
                OnApplyMilitaryRankData(readBytes);
                break;
            case 46404:
                OnApplyMilitaryRankEnemyList(readBytes);
                break;
            case 46406:
                OnApplyFight(readBytes, enemyShipList, BattleMode.MilitaryRank);
                break;
            case 46408:
            case 46410:
                OnApplyEndFight(readBytes);
                break;
            case 46412:
                OnApplyFight(readBytes, promoteEnemyShipList, BattleMode.PormeteMilitaryRank);
                break;
        }
    }

    public List<AbsWarship> GetEnemyShipList()
    {
        return enemyShipList;
    }

    public List<AbsWarship> GetPrometeEnemyShipList()
    {
        return promoteEnemyShipList;
    }

    public MilitaryPlayerData GetFightMilitaryEnemyData()
    {
        // Gives null if the opponent list has been replaced since the fight and no longer holds
        // that id.
        return enemyPlayerList.Find(p => p.playerId == fightEnemyId);
    }

    public void ApplyMilitaryRankData()
    {
        NetMsg.SendMsg(46401);
    }

    /// <summary>
    /// Reply: byte rank, int32 ranking, exploit, exploit needed to promote, byte fights left.
    /// </summary>
    private void OnApplyMilitaryRankData(ByteBuffer readBytes)
    {
        // The fields are read in the order they were sent. Reading them in a different order would
        // put every later value into the wrong field.
        readBytes.ReadByte(out militaryRankData.militaryRankType);
        readBytes.ReadInt32(out militaryRankData.ranking);
        readBytes.ReadInt32(out militaryRankData.exploit);
        readBytes.ReadInt32(out militaryRankData.promoteExploit);
        readBytes.ReadByte(out militaryRankData.fightTimes);
        // The player's own row is built from the local Player. The id is cast to int and the level
        // to byte.
        Player player = GameManager.GetInstance().GetPlayer();
        rankSelfData.playerId = (int)player.id;
        rankSelfData.playerName = player.name;
        rankSelfData.playerLv = (byte)player.level;
        rankSelfData.fightPower = player.fightPower;
        rankSelfData.militaryRank = militaryRankData.militaryRankType;
        rankSelfData.playerRanking = militaryRankData.ranking;
        rankSelfData.currentExploit = militaryRankData.exploit;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyMilitaryRankEnemyList()
    {
        NetMsg.SendMsg(46403);
    }

    /// <summary>
    /// Reply: byte count, then per opponent ranking, id, name, icon, rank, level, power, exploit,
    /// exploit to win, its percent, union name and protected sign.
    /// </summary>
    private void OnApplyMilitaryRankEnemyList(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        // The list is emptied only after the count is read. A count of 0 leaves it empty.
        enemyPlayerList.Clear();
        for (int i = 0; i < count; i++)
        {
            MilitaryPlayerData data = new MilitaryPlayerData();
            // Each opponent takes these twelve reads in this exact order.
            readBytes.ReadInt32(out data.playerRanking);
            readBytes.ReadInt32(out data.playerId);
            readBytes.ReadStringByInt16(out data.playerName);
            readBytes.ReadByte(out data.playerIcon);
            readBytes.ReadByte(out data.militaryRank);
            readBytes.ReadByte(out data.playerLv);
            readBytes.ReadInt32(out data.fightPower);
            readBytes.ReadInt32(out data.currentExploit);
            readBytes.ReadInt32(out data.canGetExploit);
            readBytes.ReadByte(out data.canGetExploitPro);
            readBytes.ReadStringByInt16(out data.unionName);
            readBytes.ReadByte(out data.protectedSign);
            enemyPlayerList.Add(data);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyFight(int playerId)
    {
        fightEnemyId = playerId;
        // The request carries one int32, the opponent's id.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(playerId);
        NetMsg.SendMsg(46405, buffer);
    }

    /// <summary>
    /// Fights the opponent one rank up to be promoted.
    /// </summary>
    public void ApplyPromoteFight()
    {
        NetMsg.SendMsg(46411);
    }

    /// <summary>
    /// Reply: result (0 = fight), robot flag (1 = robot), byte ship count, then the ships: a robot
    /// sends only warship ids, a player full ship data followed by his player data.
    /// </summary>
    private void OnApplyFight(ByteBuffer readBytes, List<AbsWarship> ships, BattleMode mode)
    {
        byte result, robot, count;
        readBytes.ReadByte(out result);
        // Any result other than 0 is logged, and the method returns before anything changes, so
        // the last fleet and battle state stay as they were.
        if (result != 0)
        {
            Debug.LogWarning("MilitaryRank fight refused: " + result);
            return;
        }
        readBytes.ReadByte(out robot);
        readBytes.ReadByte(out count);
        isRobot = robot == 1;
        // A Player object is created only for a human opponent. It is passed to each ship read and
        // is filled afterwards by OnApplyEnemyPlayer.
        Player fightPlayer = isRobot ? null : WarshipAction.GetInstance().CreateFightPlayer();
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        OfficerHandler officerHandler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        // Cleared only after the fight was accepted.
        ships.Clear();
        for (int i = 0; i < count; i++)
        {
            AbsWarship ship;
            if (isRobot)
            {
                ushort warshipId;
                readBytes.ReadUInt16(out warshipId);
                // A robot ship is built locally from its id alone, gets default units, and gets a
                // captain when its info yields an officer.
                ship = warshipController.NewWarShip(warshipId, null);
                ship.GetUnitCollection().InitDefaultUnit();
                Officer officer = officerHandler.NewOfficerByInfo(ship.warshipInfo);
                if (officer != null)
                {
                    ship.SetCaptain(officer);
                }
            }
            else
            {
                ship = WarshipAction.GetInstance().OnApplyEnemyShipData(readBytes, fightPlayer);
            }
            // A null ship is skipped. Positions come from the count already kept, so they stay
            // contiguous, and the first ship kept becomes the flagship. If the first read is null
            // and the second succeeds, the second gets position 0 and the flag.
            if (ship != null)
            {
                ship.posInTeam = ships.Count;
                ship.SetFlagShip(ships.Count == 0);
                ships.Add(ship);
            }
        }
        if (!isRobot)
        {
            // The opponent's player data comes after all of the ships in the reply.
            WarshipAction.GetInstance().OnApplyEnemyPlayer(readBytes, fightPlayer);
        }
        // The same list is passed as both arguments.
        WarshipController.RefreshSpellBuff(ships, ships);
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        // The mode is set before StartBattle, so the battle starts in the matching mode.
        battleController.battleMode = mode;
        battleController.StartBattle();
    }

    /// <summary>
    /// isJump: the fight was skipped and its result decided at once.
    /// </summary>
    public void ApplyEndFight(bool isWin, bool isJump)
    {
        // The payload is the int32 opponent id, then a win byte and a skip byte, each 1 or 0.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(fightEnemyId);
        buffer.WriteByte((byte)(isWin ? 1 : 0));
        buffer.WriteByte((byte)(isJump ? 1 : 0));
        NetMsg.SendMsg(46407, buffer);
    }

    public void ApplyEndPromoteFight(bool isWin)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The promotion result carries only the win byte, with no opponent id.
        buffer.WriteByte((byte)(isWin ? 1 : 0));
        NetMsg.SendMsg(46409, buffer);
    }

    /// <summary>
    /// Reply: the new rank, ranking and exploit.
    /// </summary>
    private void OnApplyEndFight(ByteBuffer readBytes)
    {
        // This reply carries only rank, ranking and exploit. promoteExploit and fightTimes keep
        // their previous values until the next rank reply.
        readBytes.ReadByte(out militaryRankData.militaryRankType);
        readBytes.ReadInt32(out militaryRankData.ranking);
        readBytes.ReadInt32(out militaryRankData.exploit);
        rankSelfData.militaryRank = militaryRankData.militaryRankType;
        rankSelfData.playerRanking = militaryRankData.ranking;
        rankSelfData.currentExploit = militaryRankData.exploit;
        // The fight is over: back to the ladder (BattleController.ChangeSceneE).
        (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController).ChangeScene();
    }
}
