/*
 * Encodes the cross-nation union war requests and decodes their replies for a single shared
 * instance. ProcessMessage dispatches on the message id to readers that consume the buffer field
 * by field in a fixed order. Each reader then passes the result to the
 * CrossNationUnionWarController of the current player. ReadUnion, ReadPlayer and ReadShips are
 * shared by several replies, so a change to one of their layouts affects all of those replies. In
 * a fight, OnApplyFight reads the enemy fleet and its hp percents as parallel lists, the result
 * senders write them back slot by slot, and the result reply stores the tokens and changes the
 * scene.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClientNet;
using Util;

/// <summary>
/// Cross-nation union war requests and replies. Ids are strings ("server.id"); a fight reply
/// carries the enemy fleet, each ship followed by its hp percent (10000 = full).
/// </summary>
public class CrossNationUnionWarAction : IAction
{
    /// <summary>
    /// Created on the first GetInstance call and kept in the static field after that.
    /// </summary>
    private static CrossNationUnionWarAction instance;

    public static CrossNationUnionWarAction GetInstance()
    {
        if (instance == null)
        {
            instance = new CrossNationUnionWarAction();
        }
        return instance;
    }

    private CrossNationUnionWarController controller
    {
        // Looked up on every access, so it follows whichever player GameManager holds; the as-cast
        // yields null if the handler is of another type.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Ids that are not listed are ignored and their buffer is not read. The three fight
        // replies differ only in the BattleMode they pass, and the three result replies share a
        // single reader.
        switch (msgId)
        {
            case 46302:
                OnApplyCheckUnionDetail(readBytes);
                break;
            case 46304:
                OnApplyCheckIslandDefenderDetail(readBytes);
                break;
            case 46306:
                OnApplyCheckPlunderConsume(readBytes);
                break;
            case 46308:
                OnApplyFight(readBytes, BattleMode.CrossNationUnionWar_Attack);
                break;
            case 46310:
                OnApplyFight(readBytes, BattleMode.CrossNationUnionWar_Capture);
                break;
            case 46312:
                OnApplyFight(readBytes, BattleMode.CrossNationUnionWar_Plunder);
                break;
            case 46314:
            case 46316:
            case 46318:
                OnApplyFightResult(readBytes);
                break;
            case 46320:
                OnApplyResetFightCDTime(readBytes);
                break;
            case 46322:
            case 46324:
                OnApplyPlunderToken(readBytes);
                break;
            case 46328:
                OnApplyUnionIslandsList(readBytes);
                break;
            case 46326:
                // This message has no payload to read; it only tells the controller whether the
                // Battle scene is the one loaded.
                controller.OnWarEnd(Application.loadedLevelName == "Battle");
                break;
        }
    }

    private static void SendId(int msgId, string id)
    {
        ByteBuffer buffer = new ByteBuffer();
        // Every request that carries only an id uses this one-string layout.
        buffer.WriteStringByInt16(id);
        NetMsg.SendMsg(msgId, buffer);
    }

    public void ApplyCheckUnionDetail(string unionId)
    {
        SendId(46301, unionId);
    }

    /// <summary>
    /// Reply: the union (see ReadUnion), its players, then tokens, token cap, token recover
    /// seconds, token price, fight cooldown, its reset cost and the store's closing seconds.
    /// </summary>
    private void OnApplyCheckUnionDetail(ByteBuffer readBytes)
    {
        // The union has to be read first because the player records follow it in the buffer.
        CrossNationUnionIslands islands = ReadUnion(readBytes);
        byte count;
        readBytes.ReadByte(out count);
        List<CrossNationUnionPlayer> players = new List<CrossNationUnionPlayer>();
        for (int i = 0; i < count; i++)
        {
            players.Add(ReadPlayer(readBytes));
        }
        islands.SetCrossNationUnionPlayerList(players);

        // The seven int32 values must be read in exactly this order; reading one out of place
        // shifts every value after it.
        int token, tokenCap, recover, price, cd, cdCost, store;
        readBytes.ReadInt32(out token);
        readBytes.ReadInt32(out tokenCap);
        readBytes.ReadInt32(out recover);
        readBytes.ReadInt32(out price);
        readBytes.ReadInt32(out cd);
        readBytes.ReadInt32(out cdCost);
        readBytes.ReadInt32(out store);
        // Reading the property into a local variable does the handler lookup once instead of on
        // every assignment.
        CrossNationUnionWarController c = controller;
        c.groupTokenNum = tokenCap;
        c.plunderTokenPrice = price;
        c.resetCDTimeCost = cdCost;
        c.storeTime.currentTimeByDouble = store;
        c.fightCdTime.currentTimeByDouble = cd;
        // One refresh, once the union is the selected one.
        c.plunderToken = token;
        c.plunderTokenRecoverTime.currentTimeByDouble = recover;
        // Called last so the controller sees every field set above when it handles the union.
        c.OnApplyUnionDetail(islands);
    }

    /// <summary>
    /// A union: id, nation, name, clear sign, island level, exp and max exp, then its islands.
    /// </summary>
    private static CrossNationUnionIslands ReadUnion(ByteBuffer readBytes)
    {
        CrossNationUnionIslands islands = new CrossNationUnionIslands();
        readBytes.ReadStringByInt16(out islands.unionId);
        readBytes.ReadByte(out islands.unionNationId);
        readBytes.ReadStringByInt16(out islands.unionName);
        readBytes.ReadByte(out islands.clearSign);
        readBytes.ReadByte(out islands.unionIslandsLv);
        readBytes.ReadInt32(out islands.currentExp);
        readBytes.ReadInt32(out islands.maxExp);
        // The island count is a single byte, so a union carries at most 255 islands.
        byte count;
        readBytes.ReadByte(out count);
        List<CrossNationIsland> islandList = new List<CrossNationIsland>();
        for (int i = 0; i < count; i++)
        {
            CrossNationIsland island = new CrossNationIsland();
            readBytes.ReadStringByInt16(out island.unionId);
            readBytes.ReadStringByInt16(out island.unionName);
            readBytes.ReadByte(out island.unionIslandsLv);
            readBytes.ReadByte(out island.islandId);
            readBytes.ReadByte(out island.islandLv);
            readBytes.ReadInt32(out island.output);
            // Each island embeds a full player record, read with the same layout as the union's
            // player list.
            island.defender = ReadPlayer(readBytes);
            islandList.Add(island);
        }
        islands.SetCrossNationIslandList(islandList);
        // A union id ends with its guild id after the last dot.
        GuildController gc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
        // For example, the id "3.105" splits into "3" and "105", which parses to guild 105. An id
        // without a dot gives a single piece, which is the whole string.
        string[] idArr = islands.unionId.Split('.');
        int guildId;
        // The && order means MyGuild is checked only after the parse succeeds. IsSelfUnion is true
        // only when the player has a guild and its id matches.
        islands.IsSelfUnion = int.TryParse(idArr[idArr.Length - 1], out guildId) && gc.MyGuild != null && gc.MyGuild.id == guildId;
        return islands;
    }

    public void ApplyUnionIslandsList()
    {
        NetMsg.SendMsg(46327);
    }

    /// <summary>
    /// Reply: byte count, then each union.
    /// </summary>
    private void OnApplyUnionIslandsList(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        List<CrossNationUnionIslands> list = new List<CrossNationUnionIslands>();
        for (int i = 0; i < count; i++)
        {
            // Each union is read in full, including its islands and their defenders, before the
            // next union starts.
            list.Add(ReadUnion(readBytes));
        }
        controller.OnApplyUnionIslandsList(list);
    }

    /// <summary>
    /// A player: id, name, union id, union name, duty, nation, power, hp percent, then NPC, dead
    /// and protected flags (1 = yes).
    /// </summary>
    private static CrossNationUnionPlayer ReadPlayer(ByteBuffer readBytes)
    {
        CrossNationUnionPlayer p = new CrossNationUnionPlayer();
        byte npc, dead, protect;
        readBytes.ReadStringByInt16(out p.playerId);
        readBytes.ReadStringByInt16(out p.playerName);
        readBytes.ReadStringByInt16(out p.playerUnionId);
        readBytes.ReadStringByInt16(out p.playerUnionName);
        readBytes.ReadByte(out p.playerUnionDuty);
        readBytes.ReadByte(out p.nationId);
        readBytes.ReadInt32(out p.fightPower);
        readBytes.ReadInt32(out p.hpPercent);
        readBytes.ReadByte(out npc);
        readBytes.ReadByte(out dead);
        readBytes.ReadByte(out protect);
        // Only a byte equal to 1 counts as true; 0 and every other value give false.
        p.isNPC = npc == 1;
        p.isDead = dead == 1;
        p.isProtecting = protect == 1;
        return p;
    }

    /// <summary>
    /// Reads a fleet: byte count, then each ship with its int32 hp percent.
    /// </summary>
    private static List<AbsWarship> ReadShips(ByteBuffer readBytes, List<int> hpPercents)
    {
        List<AbsWarship> ships = new List<AbsWarship>();
        // A single fight player is created per fleet and shared by all of its ships.
        Player fightPlayer = WarshipAction.GetInstance().CreateFightPlayer();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            AbsWarship ship = WarshipAction.GetInstance().OnApplyEnemyShipData(readBytes, fightPlayer);
            int hp;
            // The hp value is read even when the ship is null, which keeps the buffer aligned.
            readBytes.ReadInt32(out hp);
            // A null ship is left out of both lists, so hpPercents stays index-matched with ships.
            // For example, ships A, null, B with hp 10000, 5000 and 8000 give ships [A, B] and hp
            // [10000, 8000]. A gets posInTeam 0 and is the flagship, and B gets posInTeam 1.
            if (ship != null)
            {
                ship.posInTeam = ships.Count;
                ship.SetFlagShip(ships.Count == 0);
                ships.Add(ship);
                hpPercents.Add(hp);
            }
        }
        // The spell buffs are worked out only after the whole fleet is in the list, with the same
        // list passed as both arguments.
        WarshipController.RefreshSpellBuff(ships, ships);
        return ships;
    }

    public void ApplyCheckIslandDefenderDetail(string playerId)
    {
        SendId(46303, playerId);
    }

    private void OnApplyCheckIslandDefenderDetail(ByteBuffer readBytes)
    {
        // Only the ships are passed on; the hp percents read with them are discarded.
        controller.OnApplyPlayerShipList(ReadShips(readBytes, new List<int>()));
    }

    public void ApplyCheckPlunderConsume(string playerId)
    {
        SendId(46305, playerId);
    }

    /// <summary>
    /// Reply: int32 oil that can be plundered, byte count, then currency type and amount pairs.
    /// </summary>
    private void OnApplyCheckPlunderConsume(ByteBuffer readBytes)
    {
        int oil;
        byte count;
        readBytes.ReadInt32(out oil);
        readBytes.ReadByte(out count);
        List<Currency> list = new List<Currency>();
        for (int i = 0; i < count; i++)
        {
            byte type;
            Currency currency = new Currency();
            readBytes.ReadByte(out type);
            readBytes.ReadInt32(out currency.restAmount);
            // The currency type arrives as a byte and is cast straight to the enum.
            currency.type = (Currency.CURRENCY_TYPE)type;
            list.Add(currency);
        }
        controller.OnApplyPlunderConsume(oil, list);
    }

    public void ApplyAttackUnionPlayer(string playerId)
    {
        SendId(46307, playerId);
    }

    public void ApplyCaptureIsland(string unionId, byte islandId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(unionId);
        buffer.WriteByte(islandId);
        NetMsg.SendMsg(46309, buffer);
    }

    public void ApplyPlunderUnionPlayer(string playerId)
    {
        SendId(46311, playerId);
    }

    /// <summary>
    /// Reply: result (0 = fight), then the enemy fleet.
    /// </summary>
    private void OnApplyFight(ByteBuffer readBytes, BattleMode mode)
    {
        byte result;
        readBytes.ReadByte(out result);
        // Any nonzero result logs a warning and stops before the fleet is read.
        if (result != 0)
        {
            Debug.LogWarning("CrossNationUnionWar request failed: " + result);
            return;
        }
        List<int> hpPercents = new List<int>();
        List<AbsWarship> ships = ReadShips(readBytes, hpPercents);
        // An empty fleet, including one where every ship came back null, never reaches the
        // controller.
        if (ships.Count == 0)
        {
            return;
        }
        controller.OnApplyFight(mode, ships, hpPercents);
    }

    public void ApplyAttackUnionPlayerResult(string playerId, int myHp, int enemyHp, List<AbsWarship> enemys, List<int> hpsPercent)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(playerId);
        WriteFightResult(buffer, myHp, enemyHp, enemys, hpsPercent);
        NetMsg.SendMsg(46313, buffer);
    }

    public void ApplyCaptureFightResult(string unionId, byte islandId, int myHp, int enemyHp, List<AbsWarship> enemys, List<int> hpsPercent)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(unionId);
        buffer.WriteByte(islandId);
        WriteFightResult(buffer, myHp, enemyHp, enemys, hpsPercent);
        NetMsg.SendMsg(46315, buffer);
    }

    public void ApplyPlunderUnionPlayerResult(string playerId, int myHp, int enemyHp, List<AbsWarship> enemys, List<int> hpsPercent)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(playerId);
        WriteFightResult(buffer, myHp, enemyHp, enemys, hpsPercent);
        NetMsg.SendMsg(46317, buffer);
    }

    /// <summary>
    /// Both sides' remaining hp, then each enemy slot: ship id (0 for an empty slot) and hp percent.
    /// </summary>
    private static void WriteFightResult(ByteBuffer buffer, int myHp, int enemyHp, List<AbsWarship> enemys, List<int> hpsPercent)
    {
        buffer.WriteInt32(myHp);
        buffer.WriteInt32(enemyHp);
        // The slot count is a single byte, followed by one id and hp pair per slot.
        buffer.WriteByte((byte)enemys.Count);
        for (int i = 0; i < enemys.Count; i++)
        {
            // An empty slot is written as id 0 so that the positions stay matched with hpsPercent.
            buffer.WriteInt32(enemys[i] != null ? enemys[i].id : 0);
            // A slot with no hp entry gets 0. For example, enemies [A, null] with hp [7000] are
            // written as (A.id, 7000) and then (0, 0).
            buffer.WriteInt32(i < hpsPercent.Count ? hpsPercent[i] : 0);
        }
    }

    /// <summary>
    /// Reply: result, then the tokens left and their recover seconds.
    /// </summary>
    private void OnApplyFightResult(ByteBuffer readBytes)
    {
        byte result;
        int token, recover;
        readBytes.ReadByte(out result);
        readBytes.ReadInt32(out token);
        readBytes.ReadInt32(out recover);
        // The tokens and the recover time are stored whatever the result byte says.
        controller.plunderToken = token;
        controller.plunderTokenRecoverTime.currentTimeByDouble = recover;
        // The fight is over: back to the union's islands (BattleController.ChangeSceneE).
        (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController).ChangeScene();
    }

    public void ApplyResetFightCDTime()
    {
        NetMsg.SendMsg(46319);
    }

    /// <summary>
    /// Reply: result, then the cooldown left (0 after a reset).
    /// </summary>
    private void OnApplyResetFightCDTime(ByteBuffer readBytes)
    {
        byte result;
        int cd;
        readBytes.ReadByte(out result);
        readBytes.ReadInt32(out cd);
        if (result != 0)
        {
            Debug.LogWarning("CrossNationUnionWar request failed: " + result);
        }
        // The cooldown is passed to the controller even after a failure has been logged.
        controller.OnApplyFightCdTime(cd);
    }

    public void ApplyPlunderToken()
    {
        NetMsg.SendMsg(46321);
    }

    public void ApplyBuyPlunderToken()
    {
        NetMsg.SendMsg(46323);
    }

    /// <summary>
    /// Reply: result, tokens, seconds until the next one.
    /// </summary>
    private void OnApplyPlunderToken(ByteBuffer readBytes)
    {
        byte result;
        int token, recover;
        readBytes.ReadByte(out result);
        readBytes.ReadInt32(out token);
        readBytes.ReadInt32(out recover);
        if (result != 0)
        {
            Debug.LogWarning("CrossNationUnionWar request failed: " + result);
        }
        controller.OnApplyPlunderToken(token, recover);
    }
}
