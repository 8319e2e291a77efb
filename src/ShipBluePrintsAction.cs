/*
 * Sends the blueprint requests to the server and decodes their replies into plain values for the
 * player's ShipBluePrintsController. Each public Apply method writes its arguments into a
 * ByteBuffer and sends them; the reply arrives later through ProcessMessage, which picks the
 * decoder by reply id. Every decoder reads its fields in a fixed order and then calls the
 * controller method of the same name. The action keeps no state of its own beyond the shared
 * instance.
 */
using GameClientNet;
using System;
using Util;

/// <summary>
/// Blueprint messages: 11601 list, 11603 develop, 11605 finish developing, 11607 build the ship;
/// each reply is the request id + 1.
/// </summary>
public class ShipBluePrintsAction : IAction
{
    private static ShipBluePrintsAction instance;

    /// <summary>
    /// The instance is created on the first call and reused afterwards, so every caller shares the
    /// same action.
    /// </summary>
    public static ShipBluePrintsAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ShipBluePrintsAction();
        }
        return instance;
    }

    private ShipBluePrintsController controller
    {
        // Looked up on every access, so the decoders always reach the current player's handler;
        // the "as" cast gives null if that handler is of another type.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 11602:
                OnApplyBluePrintsList(readBytes);
                break;
            case 11604:
                OnApplyDevelopment(readBytes);
                break;
            case 11606:
                OnApplyFinish(readBytes);
                break;
            case 11608:
                OnApplyBuild(readBytes);
                break;
            default:
                // Any reply id not listed here throws, so a new reply has to be added to this
                // switch before the server sends it.
                throw new Exception("Not Find Receive Function,ID = " + msgId);
        }
    }

    public void ApplyBluePrintsList()
    {
        NetMsg.SendMsg(11601, null);
    }

    // Body: count (int16), then per blueprint its id (int16), state (byte) and seconds left (int32).
    private void OnApplyBluePrintsList(ByteBuffer readBytes)
    {
        short count;
        readBytes.ReadInt16(out count);
        // Both dictionaries are keyed by blueprint id; if the server lists an id twice, the later
        // entry overwrites the earlier one.
        var states = new System.Collections.Generic.Dictionary<int, BluePrintState>();
        var times = new System.Collections.Generic.Dictionary<int, int>();
        for (int i = 0; i < count; i++)
        {
            short id;
            byte state;
            int time;
            readBytes.ReadInt16(out id);
            readBytes.ReadByte(out state);
            readBytes.ReadInt32(out time);
            // The byte is cast to BluePrintState without a range check, so any value the server
            // sends becomes a state.
            states[id] = (BluePrintState)state;
            times[id] = time;
        }
        // The controller treats this list as complete: blueprints missing from it are reset to
        // NODEVELOP.
        controller.OnApplyBluePrintsList(states, times);
    }

    public void ApplyDevelopment(short id)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16(id);
        NetMsg.SendMsg(11603, bb);
    }

    private void OnApplyDevelopment(ByteBuffer readBytes)
    {
        short id;
        int time;
        readBytes.ReadInt16(out id);
        readBytes.ReadInt32(out time);
        controller.OnApplyDevelopment(id, time);
    }

    /// <summary>
    /// byDiamond asks to end the development at once, paying for the time left.
    /// </summary>
    public void ApplyFinish(short id, bool byDiamond)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16(id);
        // The flag goes out as a single byte, 1 for diamonds and 0 otherwise.
        bb.WriteByte((byte)(byDiamond ? 1 : 0));
        NetMsg.SendMsg(11605, bb);
    }

    private void OnApplyFinish(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        controller.OnApplyFinish(id);
    }

    public void ApplyBuild(short id)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16(id);
        NetMsg.SendMsg(11607, bb);
    }

    private void OnApplyBuild(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        controller.OnApplyBuild(id);
    }
}
