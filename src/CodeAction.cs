using UnityEngine;
using Util;

/// <summary>
/// After the link to the game server is made again, tells the server who the player is so the
/// session goes on (43401, reply 43402: byte 1 = accepted).
/// </summary>
public class CodeAction : IAction
{
    public const ushort RECONNECT = 43401;
    public const ushort RECONNECT_REPLY = 43402;
    private static CodeAction instance;

    public static CodeAction GetInstance()
    {
        if (instance == null)
            instance = new CodeAction();
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        if (msgId == RECONNECT_REPLY)
            OnReconnection(readBytes);
    }

    public void Reconnection()
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32((int)GameManager.GetInstance().GetPlayer().id);
        GameClientNet.NetMsg.SendMsg(RECONNECT, buffer);
    }

    public void OnReconnection(ByteBuffer readBytes)
    {
        byte ok;
        readBytes.ReadByte(out ok);
        LoadingControl.GetInstance().EndLoading(300);
        if (ok != 1)
            TipManager.GetInstance().ShowReconnectionTip();
    }
}
