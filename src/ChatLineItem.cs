/*
 * Turns one chat message into a single NGUI label line: a colour-tagged channel, the sender and
 * the filtered text.
 */
using UnityEngine;

/// <summary>
/// One line of the chat panel: "[channel]name: text".
/// </summary>
public class ChatLineItem : MonoBehaviour, IItemValue
{
    public class ChatLineItemInfo
    {
        /// <summary>
        /// Empty defaults keep the concatenation in SetItemValue free of nulls.
        /// </summary>
        public string channel = string.Empty;
        public string name = string.Empty;
        public string text = string.Empty;
    }

    public UILabel label;

    private ChatMsgInfo msgInfo;

    /// <summary>
    /// Splits a message into its coloured channel tag, sender and text.
    /// </summary>
    public static ChatLineItemInfo InitWorldItem(ChatMsgInfo msg)
    {
        ChatLineItemInfo info = new ChatLineItemInfo();
        // Any other style, having no tag of its own, shows as System.
        switch (msg.style)
        {
            case ChatPool.e_ChannelStyle.World:
                info.channel = "[ffcc00][World][-]";
                break;
            case ChatPool.e_ChannelStyle.Private:
                info.channel = "[ff66ff][Private][-]";
                break;
            case ChatPool.e_ChannelStyle.Guild:
                info.channel = "[66ff66][Guild][-]";
                break;
            case ChatPool.e_ChannelStyle.Team:
                info.channel = "[66ccff][Team][-]";
                break;
            default:
                info.channel = "[ffffff][System][-]";
                break;
        }
        // A private message not marked toMe shows the other player's name after ">"; everything
        // else shows playername.
        if (msg.style == ChatPool.e_ChannelStyle.Private && !msg.toMe)
        {
            info.name = "[4acaff]>" + msg.Other_Player_Name + "[-]: ";
        }
        else
        {
            info.name = "[4acaff]" + msg.playername + "[-]: ";
        }
        // Shielded words are filtered here before display, whatever the sender sent.
        info.text = ShieldedWordPool.CheckStr(msg.chatstr);
        return info;
    }

    public void SetItemValue(object item)
    {
        // A hard cast: anything but a ChatMsgInfo throws.
        msgInfo = (ChatMsgInfo)item;
        ChatLineItemInfo info = InitWorldItem(msgInfo);
        label.text = info.channel + info.name + info.text;
    }

    public object GetItemValue()
    {
        return msgInfo;
    }
}
