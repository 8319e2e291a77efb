/*
 * Encodes the shipyard requests and decodes their replies for the player's ShipFactoryController.
 * Requests go out through three helpers: Send writes each argument as one byte, SendId writes one
 * uint16, and the rest build their buffer inline. ProcessMessage picks a decoder by reply id. Each
 * decoder reads fields in the server's fixed order, since reading one field out of place shifts
 * every field after it. Fight and sweep replies also update the controller's selected level
 * directly. The sweep reply also starts the sweep display on the shipyard panel when that panel is
 * open.
 */
using GameClientNet;
using System;
using System.Collections.Generic;
using Util;

/// <summary>
/// Shipyard messages (fights, blueprints, blueprint draws); each reply id is its request id + 1.
/// </summary>
public class ShipFactoryAction : IAction
{
    private static ShipFactoryAction instance;

    public static ShipFactoryAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ShipFactoryAction();
        }
        return instance;
    }

    private ShipFactoryController controller
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 11702: OnApplyShipFactoryData(readBytes); break;
            case 11704: OnApplyFactoryFight(readBytes); break;
            case 11706:
            // The win (11705) and fail (11707) replies share one body layout, and the win byte
            // inside it decides the outcome.
            case 11708: OnApplyEndFight(readBytes); break;
            case 11710: OnApplyPlayerBlueMapList(readBytes); break;
            // These three replies carry only a blueprint id, so they are decoded here and passed
            // straight to the controller.
            case 11712: controller.OnApplyConvertBlueMap(ReadId(readBytes)); break;
            case 11714: controller.OnApplyBuildShip(ReadId(readBytes)); break;
            case 11716: controller.OnApplyDevBlueMap(ReadId(readBytes)); break;
            case 11718: OnApplyDrawBlueMapData(readBytes); break;
            case 11720: OnApplyDrawBlueMap(readBytes); break;
            case 11722: OnApplySaoDang(readBytes); break;
            case 11724: OnAircraftCarrierExchange(readBytes); break;
            default:
                // An unknown reply id throws instead of being ignored.
                throw new Exception("Not Find Receive Function,ID = " + msgId);
        }
    }

    private static ushort ReadId(ByteBuffer readBytes)
    {
        ushort id;
        readBytes.ReadUInt16(out id);
        return id;
    }

    /// <summary>
    /// For example, ApplyDrawBlueMap(3, 10) sends the two bytes 3 and 10. Calling it with no values
    /// sends an empty buffer, not null.
    /// </summary>
    private static void Send(ushort id, params byte[] values)
    {
        ByteBuffer bb = new ByteBuffer();
        foreach (byte b in values)
        {
            bb.WriteByte(b);
        }
        NetMsg.SendMsg(id, bb);
    }

    private static void SendId(ushort msgId, ushort id)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteUInt16(id);
        NetMsg.SendMsg(msgId, bb);
    }

    public void ApplyShipFactoryData() { NetMsg.SendMsg(11701, null); }
    public void ApplyFactoryFight(byte level) { Send(11703, level); }
    public void ApplyFightWin(byte level) { Send(11705, level); }
    public void ApplyFightFail(byte level) { Send(11707, level); }
    public void ApplyPlayerBlueMapList() { NetMsg.SendMsg(11709, null); }
    public void ApplyConvertBlueMap(ushort blueMapId) { SendId(11711, blueMapId); }
    public void ApplyDevBlueMap(ushort blueMapId) { SendId(11715, blueMapId); }
    public void ApplyDrawBlueMapData() { NetMsg.SendMsg(11717, null); }
    public void ApplyDrawBlueMap(byte level, byte drawNum) { Send(11719, level, drawNum); }
    public void ApplySaoDang(byte level, byte times) { Send(11721, level, times); }

    public void ApplyBuildShip(ushort blueMapId, byte isDim)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteUInt16(blueMapId);
        // isDim is written as the single byte the caller gives.
        bb.WriteByte(isDim);
        NetMsg.SendMsg(11713, bb);
    }

    /// <summary>
    /// The request body is the item id as int16 followed by the page number as int32.
    /// </summary>
    public void AircraftCarrierExchange(short itemId, int pageNum)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16(itemId);
        bb.WriteInt32(pageNum);
        NetMsg.SendMsg(11723, bb);
    }

    // count (byte), then per level: level, fights left, open sign (bytes)
    private void OnApplyShipFactoryData(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        List<BattleShipFactoryData> list = new List<BattleShipFactoryData>();
        for (int i = 0; i < count; i++)
        {
            BattleShipFactoryData data = new BattleShipFactoryData();
            readBytes.ReadByte(out data.level);
            readBytes.ReadByte(out data.fightTime);
            readBytes.ReadByte(out data.openSign);
            list.Add(data);
        }
        // The levels are sorted with BattleShipFactoryData's own comparison before the controller
        // sees them, whatever order the server used.
        list.Sort();
        controller.OnApplyShipFactoryData(list);
    }

    private void OnApplyFactoryFight(ByteBuffer readBytes)
    {
        byte level;
        readBytes.ReadByte(out level);
        controller.OnApplyFactoryFight(level);
    }

    // rewards: count (byte), then per reward its type (byte), id (uint16), count (int32)
    private static void ReadRewards(ByteBuffer readBytes, FactoryFightResult result)
    {
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            RewardData reward = new RewardData();
            // Each reward is read as type, then id, then count, all into one shared result.
            readBytes.ReadByte(out reward.rewardType);
            readBytes.ReadUInt16(out reward.rewardId);
            readBytes.ReadInt32(out reward.rewardCount);
            result.AddReward(reward);
        }
    }

    // win (byte 1/0), fights left (byte), rewards
    private void OnApplyEndFight(ByteBuffer readBytes)
    {
        FactoryFightResult result = new FactoryFightResult();
        byte win;
        byte left;
        readBytes.ReadByte(out win);
        readBytes.ReadByte(out left);
        // Any byte other than 1 counts as a loss.
        result.isWin = win == 1;
        result.FightTimes = left;
        ReadRewards(readBytes, result);
        if (controller.selectFactoryData != null)
        {
            // The selected level's fights left is updated in place before the controller gets the
            // result.
            controller.selectFactoryData.fightTime = left;
            // A won level can be swept from now on (BattleShipFactoryData.IsCanSaoDang).
            if (result.isWin)
            {
                // The key is the player id, "BattleShipFactory" and the level; for example, player
                // 42 at level 3 gives "42BattleShipFactory3". PlayerPrefs keeps it on this device
                // only.
                UnityEngine.PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "BattleShipFactory" + controller.selectFactoryData.level, 1);
            }
        }
        controller.OnApplyEndFactoryFight(result);
    }

    private void OnApplyPlayerBlueMapList(ByteBuffer readBytes)
    {
        short count;
        // The count is an int16, but each id after it is read as a uint16.
        readBytes.ReadInt16(out count);
        List<ushort> ids = new List<ushort>();
        for (int i = 0; i < count; i++)
        {
            ids.Add(ReadId(readBytes));
        }
        controller.OnApplyPlayerBlueMapList(ids);
    }

    // count (byte), then per level: level, free draws (bytes), cost of one and of ten (uint16), open sign (byte)
    private void OnApplyDrawBlueMapData(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        List<DrawBlueMapData> list = new List<DrawBlueMapData>();
        for (int i = 0; i < count; i++)
        {
            DrawBlueMapData data = new DrawBlueMapData();
            readBytes.ReadByte(out data.level);
            readBytes.ReadByte(out data.freeTime);
            readBytes.ReadUInt16(out data.costDiamond);
            readBytes.ReadUInt16(out data.tenCostDiamond);
            readBytes.ReadByte(out data.openSign);
            list.Add(data);
        }
        controller.OnApplyDrawBlueMapData(list);
    }

    // level, free draws left, count of (draw index byte, blueprint uint16) perfect/fail marks,
    // count of (item id uint16, count int32) prizes
    private void OnApplyDrawBlueMap(ByteBuffer readBytes)
    {
        byte level;
        byte freeTime;
        byte count;
        readBytes.ReadByte(out level);
        readBytes.ReadByte(out freeTime);
        readBytes.ReadByte(out count);
        Dictionary<byte, ushort> perfectFailDic = new Dictionary<byte, ushort>();
        for (int i = 0; i < count; i++)
        {
            byte key;
            readBytes.ReadByte(out key);
            // Keys are draw indices; if a key repeats, the later blueprint overwrites the earlier
            // one.
            perfectFailDic[key] = ReadId(readBytes);
        }
        // count is reused for the prize section, which follows the marks directly.
        readBytes.ReadByte(out count);
        List<DrawResultItemData> list = new List<DrawResultItemData>();
        for (int i = 0; i < count; i++)
        {
            DrawResultItemData data = new DrawResultItemData();
            data.infoId = ReadId(readBytes);
            readBytes.ReadInt32(out data.itemCount);
            list.Add(data);
        }
        controller.OnApplyDrawBlueMap(level, perfectFailDic, list, freeTime);
    }

    // fights left (byte), count of sweeps (byte), then the rewards of each sweep
    private void OnApplySaoDang(ByteBuffer readBytes)
    {
        byte left;
        byte count;
        readBytes.ReadByte(out left);
        readBytes.ReadByte(out count);
        List<FactoryFightResult> list = new List<FactoryFightResult>();
        for (int i = 0; i < count; i++)
        {
            FactoryFightResult result = new FactoryFightResult();
            result.isWin = true;
            // Here FightTimes holds the sweep's number, 1 to count, not the fights left as in
            // OnApplyEndFight; every sweep counts as a win.
            result.FightTimes = i + 1;
            ReadRewards(readBytes, result);
            list.Add(result);
        }
        if (controller.selectFactoryData != null)
        {
            controller.selectFactoryData.fightTime = left;
        }
        // The results are stored on the controller before the panel starts showing them.
        controller.ResultList = list;
        BattleShipFactoryPanel panel = PanelManager.GetInstance().GetPanel(Config.BattleShipFactoryPanel) as BattleShipFactoryPanel;
        if (panel != null)
        {
            panel.StartSaoDang();
        }
    }

    // result (byte, 0 = done); the items themselves come through the backpack messages
    private void OnAircraftCarrierExchange(ByteBuffer readBytes)
    {
        byte result;
        readBytes.ReadByte(out result);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
