/*
 * Sends the ship house requests and applies their replies: unit upgrades, reform success points,
 * reforms and team layout. Upgrade replies replace the ShipHouseController's running and waiting
 * counts. Reform replies write into the AbsWarship found through WarshipController. Team replies
 * hand the ordered ship ids to SetTeam. Most replies end by refreshing the current panel.
 */
using System.Collections.Generic;
using Util;

/// <summary>
/// Ship house requests and replies: requests on odd ids from 42201, replies on the next even id.
/// </summary>
public class ShipHouseAction : IAction
{
    private static ShipHouseAction instance = null;
    public static ShipHouseAction GetInstance()
    {
        // The instance is created on first use and shared from then on.
        if (instance == null)
            instance = new ShipHouseAction();
        return instance;
    }

    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 42202:
                OnApplyLevelUp(readBytes);
                break;
            case 42204:
                OnFinishLevelUp(readBytes);
                break;
            case 42206:
                OnApplyWarshipReformSucessPoint(readBytes);
                break;
            case 42208:
                OnApplyWarshipReform(readBytes);
                break;
            case 42210:
                OnShipTeam(readBytes);
                break;
            default:
                // Unknown reply ids are ignored here, while the blueprint and shipyard actions
                // throw on them.
                break;
        }
    }

    /// <summary>
    /// Starts upgrading one unit of a warship; payMode 1 pays with diamonds.
    /// </summary>
    public void ApplyLevelUp(int warshipId, UnitType unitType, byte payMode)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The id is cut to 16 bits, so for example 65536 goes out as 0.
        buffer.WriteUInt16((ushort)warshipId);
        // The unit type is sent as one byte.
        buffer.WriteByte((byte)unitType);
        buffer.WriteByte(payMode);
        GameClientNet.NetMsg.SendMsg(42201, buffer);
    }

    /// <summary>
    /// byte units upgrading, byte units waiting.
    /// </summary>
    public void OnApplyLevelUp(ByteBuffer readBytes)
    {
        byte running, waiting;
        readBytes.ReadByte(out running);
        readBytes.ReadByte(out waiting);
        // Both counts are replaced with the server's values, not added to.
        shipHouseController.RuningCount = running;
        shipHouseController.WaitingCount = waiting;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void FinishLevelUp(int warshipId, UnitType unitType, byte payMode)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16((ushort)warshipId);
        buffer.WriteByte((byte)unitType);
        buffer.WriteByte(payMode);
        GameClientNet.NetMsg.SendMsg(42203, buffer);
    }

    public void OnFinishLevelUp(ByteBuffer readBytes)
    {
        // The finish reply has the same body as the start reply, so it uses the same decoder.
        OnApplyLevelUp(readBytes);
    }

    public void ApplyWarshipReformSucessPoint(ushort warshipId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16(warshipId);
        GameClientNet.NetMsg.SendMsg(42205, buffer);
    }

    /// <summary>
    /// uint16 warship id, int32 success points.
    /// </summary>
    public void OnApplyWarshipReformSucessPoint(ByteBuffer readBytes)
    {
        ushort warshipId;
        int point;
        readBytes.ReadUInt16(out warshipId);
        readBytes.ReadInt32(out point);
        AbsWarship ship = warshipController.GetWarship(warshipId);
        // If the ship is unknown, the points are dropped, but the panel is still refreshed.
        if (ship != null)
            ship.reformSucessPoint = point;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// useDiamond pays the reform with diamonds; isTen reforms ten times.
    /// </summary>
    public void ApplyWarshipReform(int warshipId, bool useDiamond, bool isTen)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16((ushort)warshipId);
        buffer.WriteByte((byte)(useDiamond ? 1 : 0));
        buffer.WriteByte((byte)(isTen ? 1 : 0));
        GameClientNet.NetMsg.SendMsg(42207, buffer);
    }

    /// <summary>
    /// uint16 warship id, int32 reform id, int32 success points.
    /// </summary>
    public void OnApplyWarshipReform(ByteBuffer readBytes)
    {
        ushort warshipId;
        int reformId, point;
        readBytes.ReadUInt16(out warshipId);
        readBytes.ReadInt32(out reformId);
        readBytes.ReadInt32(out point);
        AbsWarship ship = warshipController.GetWarship(warshipId);
        if (ship != null)
        {
            ship.reformId = reformId;
            ship.reformSucessPoint = point;
            // Fight properties are recomputed only after the new reform id and points are set on
            // the ship.
            ship.ReSetFightProperty();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// byte team id, byte count, then a uint16 ship id per position.
    /// </summary>
    public void OnShipTeam(ByteBuffer readBytes)
    {
        byte teamId, count;
        readBytes.ReadByte(out teamId);
        readBytes.ReadByte(out count);
        List<int> ids = new List<int>();
        for (int i = 0; i < count; i++)
        {
            ushort id;
            readBytes.ReadUInt16(out id);
            // Ids are widened to int and kept in the order received, which is their position in
            // the team.
            ids.Add(id);
        }
        shipHouseController.SetTeam(teamId, ids);
    }
}
