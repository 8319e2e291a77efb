/*
 * Encodes the climbing tower requests and decodes their replies, then hands the decoded values to
 * the climbing controller. Each request id is one below its reply id. ProcessMessage routes only
 * the four replies and logs anything else. Requests other than the end of a fight carry no body.
 * Each decoder must read fields in the exact order and width the server writes them, since
 * ByteBuffer has one forward cursor and throws on a short body.
 */
using GameClientNet;
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// Climbing tower messages, ids 10201-10299.
/// </summary>
public class ClimbingAction : IAction
{
    public const ushort MSG_CLIMBING_DATA = 10201;
    public const ushort MSG_CLIMBING_DATA_RESP = 10202;
    public const ushort MSG_CLIMBING_ENEMY = 10203;
    public const ushort MSG_CLIMBING_ENEMY_RESP = 10204;
    public const ushort MSG_SELF_SHIP = 10205;
    public const ushort MSG_SELF_SHIP_RESP = 10206;
    public const ushort MSG_END_FIGHT = 10207;
    public const ushort MSG_END_FIGHT_RESP = 10208;

    private static ClimbingAction instance;

    public static ClimbingAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ClimbingAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case MSG_CLIMBING_DATA_RESP:
                OnApplyClimbingData(readBytes);
                break;
            case MSG_CLIMBING_ENEMY_RESP:
                OnApplyClimbingEnemy(readBytes);
                break;
            case MSG_SELF_SHIP_RESP:
                OnApplySelfClimbingShip(readBytes);
                break;
            case MSG_END_FIGHT_RESP:
                OnApplyEndFight(readBytes);
                break;
            default:
                // Request ids and unknown ids end here with only a log line; nothing is read.
                Debug.Log("Not found msgid " + msgId);
                break;
        }
    }

    public void ApplyClimbingData()
    {
        NetMsg.SendMsg(MSG_CLIMBING_DATA, null);
    }

    /// <summary>
    /// Wire: UInt16 current floor, UInt16 best floor, byte challenges left.
    /// </summary>
    public void OnApplyClimbingData(ByteBuffer readBytes)
    {
        ushort curFloor;
        ushort maxFloor;
        byte count;
        readBytes.ReadUInt16(out curFloor);
        readBytes.ReadUInt16(out maxFloor);
        // A byte limits challenges left to 0-255; the whole body is five bytes.
        readBytes.ReadByte(out count);
        climbingController.OnApplyClimbingData(curFloor, maxFloor, count);
    }

    public void ApplyClimbingEnemy()
    {
        NetMsg.SendMsg(MSG_CLIMBING_ENEMY, null);
    }

    /// <summary>
    /// Wire: UInt16 robot id of Data/climbingRobot.
    /// </summary>
    public void OnApplyClimbingEnemy(ByteBuffer readBytes)
    {
        ushort robotId;
        // Only the id arrives; the fleet is built locally from the table.
        readBytes.ReadUInt16(out robotId);
        climbingController.OnApplyClimbingEnemy(robotId);
    }

    public void ApplySelfClimbingShip()
    {
        NetMsg.SendMsg(MSG_SELF_SHIP, null);
    }

    /// <summary>
    /// Wire: byte count, then Int32 warship ids.
    /// </summary>
    public void OnApplySelfClimbingShip(ByteBuffer readBytes)
    {
        List<int> ids = new List<int>();
        byte count;
        readBytes.ReadByte(out count);
        // A body with count 3 is 1 + 3 × 4 = 13 bytes.
        for (int i = 0; i < count; i++)
        {
            int id;
            readBytes.ReadInt32(out id);
            ids.Add(id);
        }
        climbingController.OnApplySelfClimbingShip(ids);
    }

    public void ApplyEndFight(bool isWin, byte star, bool isJumpFight)
    {
        ByteBuffer buffer = new ByteBuffer();
        // Flags go as 1 or 0, with star as one byte between them: three bytes in all.
        buffer.WriteByte((byte)(isWin ? 1 : 0));
        buffer.WriteByte(star);
        buffer.WriteByte((byte)(isJumpFight ? 1 : 0));
        NetMsg.SendMsg(MSG_END_FIGHT, buffer);
    }

    /// <summary>
    /// Wire: byte win, byte star, Int32 gold won, byte top floor reached, UInt16 current floor.
    /// </summary>
    public void OnApplyEndFight(ByteBuffer readBytes)
    {
        ClimbingController.ClimbingFightResult result = new ClimbingController.ClimbingFightResult();
        byte b;
        readBytes.ReadByte(out b);
        // Only the value 1 counts as a win; any other byte is a loss.
        result.isWin = b == 1;
        // Read straight into the result's fields.
        readBytes.ReadByte(out result.star);
        readBytes.ReadInt32(out result.gold);
        readBytes.ReadByte(out b);
        result.isTowerTop = b == 1;
        ushort curFloor;
        // The whole reply is 1 + 1 + 4 + 1 + 2 = 9 bytes.
        readBytes.ReadUInt16(out curFloor);
        climbingController.OnApplyEndFight(result, curFloor);
    }

    private ClimbingController climbingController
    {
        // Looked up on each use, so it follows whichever player GameManager holds.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController; }
    }
}
