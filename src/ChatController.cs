/// <summary>
/// Chat state: the channel the chat panel shows and the player a private message goes to.
/// </summary>
public class ChatController : IHandler
{
    private bool isInitFinish = false;

    public ChatPool.e_ChannelStyle m_eChannelStyle = ChatPool.e_ChannelStyle.All;
    public int privatePlayerId;
    public string privatePlayerName = string.Empty;

    public HandlerType GetHanderType()
    {
        return HandlerType.CHAT;
    }

    /// <summary>
    /// Every channel is registered so that ChatPool.AddMessage can store into it.
    /// </summary>
    public void Init(Player oPlayer)
    {
        foreach (ChatPool.e_ChannelStyle style in System.Enum.GetValues(typeof(ChatPool.e_ChannelStyle)))
        {
            ChatPool.RegeditChatPanel(style);
        }
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    /// <summary>
    /// Sends on the current channel; All sends to the world. Private needs a target player.
    /// </summary>
    public void SendMsg(string text)
    {
        ChatPool.e_ChannelStyle style = m_eChannelStyle == ChatPool.e_ChannelStyle.All ? ChatPool.e_ChannelStyle.World : m_eChannelStyle;
        ChatAction.GetInstance().ApplySendMsg(style, privatePlayerId, text);
    }

    public void OnReceiveMsg(ChatMsgInfo msg)
    {
        if (msg.style == ChatPool.e_ChannelStyle.Private && msg.playid != (int)GameManager.GetInstance().GetPlayer().id)
        {
            // Answering goes back to whoever wrote last.
            privatePlayerId = msg.playid;
            privatePlayerName = msg.playername;
        }
        ChatPool.AddMessage(msg.style, msg);
    }
}
