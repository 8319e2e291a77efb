using GameClientNet;
using Util;

/// <summary>
/// Chat requests and the messages the server relays.
/// </summary>
public class ChatAction : IAction
{
    private static ChatAction instance;

    public static ChatAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ChatAction();
        }
        return instance;
    }

    private ChatController chatController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT) as ChatController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 46102:
                OnReceiveMsg(readBytes);
                break;
            case 46104:
                OnRollMsg(readBytes);
                break;
        }
    }

    /// <summary>
    /// Request: byte channel, int32 target player (private only, else 0), text.
    /// </summary>
    public void ApplySendMsg(ChatPool.e_ChannelStyle style, int targetId, string text)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte((byte)style);
        buffer.WriteInt32(style == ChatPool.e_ChannelStyle.Private ? targetId : 0);
        buffer.WriteStringByInt16(text);
        NetMsg.SendMsg(46101, buffer);
    }

    /// <summary>
    /// Relayed message: byte channel, int32 sender id, sender name, byte sender icon, int32
    /// receiver id, receiver name, text.
    /// </summary>
    private void OnReceiveMsg(ByteBuffer readBytes)
    {
        ChatMsgInfo msg = new ChatMsgInfo();
        byte style;
        readBytes.ReadByte(out style);
        readBytes.ReadInt32(out msg.playid);
        readBytes.ReadStringByInt16(out msg.playername);
        readBytes.ReadByte(out msg.iconId);
        readBytes.ReadInt32(out msg.Other_PlayerID);
        readBytes.ReadStringByInt16(out msg.Other_Player_Name);
        readBytes.ReadStringByInt16(out msg.chatstr);
        msg.style = (ChatPool.e_ChannelStyle)style;
        msg.toMe = msg.Other_PlayerID == (int)GameManager.GetInstance().GetPlayer().id;
        chatController.OnReceiveMsg(msg);
    }

    /// <summary>
    /// A message that scrolls across the top bar of every player.
    /// </summary>
    public void ApplyRollMsg(string text)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(text);
        NetMsg.SendMsg(46103, buffer);
    }

    private void OnRollMsg(ByteBuffer readBytes)
    {
        string text;
        readBytes.ReadStringByInt16(out text);
        PlayerTitle.GetInstance().AddNewMsg(text);
    }
}
