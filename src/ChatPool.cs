/*
 * Holds the quick-phrase table loaded from "Data/commonLanguage" and the in-memory message history
 * of each chat channel. A channel must be registered with RegeditChatPanel before AddMessage or
 * GetPanelMsg uses it, because both index the dictionary directly. AddMessage stores a copy of the
 * message in its channel and in All, keeps each list at m_iMaxLineCount, and refreshes the chat
 * panel when it shows a matching channel. ChatMsgInfo is the message record and has a copy
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChatPool : IDatabase
{
    public enum e_ChannelStyle : int
    {
        All = 0,
        World = 1,
        Private = 2,
        Guild = 3,
        Team = 4,
    }

    /// <summary>
    /// Line limit applied to every channel list through AddMsg.
    /// </summary>
    private static int m_iMaxLineCount = 30;
    private static int m_iWorldChanelStartIndex = 0;
    private static int m_iPrivateChanelStartIndex = 0;
    private static int m_iGuildChanelStartIndex = 0;
    private static int m_iSystemChanelStartIndex = 0;

    //Private
    private static ChatPanel chatpanel;
    private static ChatController chatcontroller;

    private static ChatPool m_instance;

    public static ChatMsgInfo lastChatMsgInfo;

    private static ArrayList ChatMsgList = new ArrayList();

    //key 聊天频道类型 
    //value 对应聊天记录
    private static Dictionary<e_ChannelStyle, ArrayList> m_ChatMsgFac = new Dictionary<e_ChannelStyle, ArrayList>();

    //聊天表格始终保存ID与聊天Table
    private static Dictionary<ushort, ChatCommonInfo> commonLanguageTable = new Dictionary<ushort, ChatCommonInfo>();

    /// <summary>
    /// Creates the shared object on the first call and returns the same object after that.
    /// </summary>
    public ChatPool GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new ChatPool();
        }

        return m_instance;
    }

    public override IEnumerator Read()
    {
        commonLanguageTable.Clear();
        ChatCommonInfo commonLanguageInfo = new ChatCommonInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(commonLanguageInfo, "Data/commonLanguage"));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            commonLanguageInfo = (ChatCommonInfo)obj;
            // A repeated ushort id makes Add throw and ends the load.
            commonLanguageTable.Add(commonLanguageInfo.id, commonLanguageInfo);
        }
    }

    /// <summary>
    /// Read is awaited, so the table is refilled when this returns.
    /// </summary>
    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ChatCommonInfo GetChatCommonInfo(ushort id)
    {
        if (commonLanguageTable.ContainsKey(id))
        {
            return commonLanguageTable[id];
        }

        return null;
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so changes made by callers affect lookups.
    /// </summary>
    public static Dictionary<ushort, ChatCommonInfo> GetCommonLanguageTable()
    {
        return commonLanguageTable;
    }

    public static void AddMessage(e_ChannelStyle channlestyle, ChatMsgInfo msg)
    {
        // The style is set on the caller's object before it is copied.
        msg.style = channlestyle;
        // Throws KeyNotFoundException if the channel was never registered.
        ArrayList Chatchanle = m_ChatMsgFac[channlestyle];
        AddMsg(ref Chatchanle, msg, ChatPool.m_iMaxLineCount);
        m_ChatMsgFac[channlestyle] = Chatchanle;

        // A message sent to a specific channel is also added to All, while a message sent to All
        // is stored once. Each AddMsg call makes its own copy.
        if (channlestyle != e_ChannelStyle.All)
        {
            Chatchanle = m_ChatMsgFac[e_ChannelStyle.All];
            AddMsg(ref Chatchanle, msg, ChatPool.m_iMaxLineCount);
            m_ChatMsgFac[e_ChannelStyle.All] = Chatchanle;
        }

        // Panel and controller are cached on first use. A panel that is not found stays null and
        // is looked up again on the next message.
        if (chatpanel == null)
        {
            chatpanel = PanelManager.GetInstance().GetPanel(Config.ChatPanel) as ChatPanel;
        }

        if (chatcontroller == null)
        {
            chatcontroller = (ChatController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT);
        }

        // The panel is refreshed when the player is viewing this channel or All.
        if (chatcontroller.m_eChannelStyle == channlestyle ||
            chatcontroller.m_eChannelStyle == e_ChannelStyle.All)
        {
            if (chatpanel != null && chatpanel.gameObject.activeSelf)
            {
                chatpanel.Refresh();
            }
        }
    }

    /// <summary>
    /// Copies the message, echoes its text to PlayerTitle, and appends the copy to the list,
    /// dropping the oldest entry at the limit.
    /// </summary>
    private static void AddMsg(ref ArrayList al, ChatMsgInfo str, int fixcount = -1)
    {
        ChatMsgInfo msgInfo = new ChatMsgInfo(str);
        // The two checks run independently, and both forward the text to PlayerTitle.
        if (PlayerTitle.GetInstance().gameObject.activeSelf)
        {
            ChatLineItem.ChatLineItemInfo tempInfo = new ChatLineItem.ChatLineItemInfo();
            tempInfo = ChatLineItem.InitWorldItem(str);
            PlayerTitle.GetInstance().AddNewMsg(tempInfo.channel + tempInfo.name + tempInfo.text);
        }

        CrossNationUnionWarPanel tempPanel = PanelManager.GetInstance().GetPanel(Config.CrossNationUnionWarPanel) as CrossNationUnionWarPanel;
        if (tempPanel != null && tempPanel.gameObject.activeSelf)
        {
            ChatLineItem.ChatLineItemInfo tempInfo = new ChatLineItem.ChatLineItemInfo();
            tempInfo = ChatLineItem.InitWorldItem(str);
            PlayerTitle.GetInstance().AddNewMsg(tempInfo.channel + tempInfo.name + tempInfo.text);
        }

        // A fixcount below 1 means no limit. With a limit of 30, a list of 30 drops its oldest
        // entry and then appends, so it stays at 30. Trimming happens only when the count equals
        // the limit exactly.
        if (fixcount < 1)
        {
            al.Add(msgInfo);
        }
        else if (fixcount == al.Count)
        {
            al.RemoveAt(0);
            al.Add(msgInfo);
        }
        else
        {
            al.Add(msgInfo);
        }

        // After AddMessage to a specific channel, this holds the copy stored in All, because that
        // call runs last.
        lastChatMsgInfo = msgInfo;
    }

    /// <summary>
    /// Returns the live list, and throws for a channel that was never registered.
    /// </summary>
    public static ArrayList GetPanelMsg(e_ChannelStyle channlestyle)
    {
        ArrayList msgs = m_ChatMsgFac[channlestyle];
        return msgs;
    }

    /// <summary>
    /// Registering a channel again keeps its existing history.
    /// </summary>
    public static void RegeditChatPanel(e_ChannelStyle style)
    {
        ArrayList chatmsg = new ArrayList();
        if (!m_ChatMsgFac.ContainsKey(style))
        {
            m_ChatMsgFac.Add(style, chatmsg);
        }
    }

    /// <summary>
    /// Drops the history and the registration of every channel, so channels must be registered
    /// again. The phrase table is left as it is.
    /// </summary>
    public static void Clear()
    {
        m_ChatMsgFac.Clear();
    }
}

public class ChatMsgInfo
{
    public int Other_PlayerID;
    public ChatPool.e_ChannelStyle style;

    /// <summary>
    /// Defaults used when a message's fields are not set.
    /// </summary>
    public int playid = 10021;
    public byte playTeam = 1;
    public string playername = "player";
    public string Other_Player_Name = string.Empty;
    public string chatstr = "channel";

    public System.Collections.ArrayList ItemList = new System.Collections.ArrayList();

    public bool toMe = true;

    public int TemplateId;
    public byte iconId;

    public ChatMsgInfo()
    {

    }

    public ChatMsgInfo(ChatMsgInfo info)
    {
        this.playid = info.playid;
        this.playTeam = info.playTeam;
        this.playername = info.playername;
        this.Other_PlayerID = info.Other_PlayerID;
        this.Other_Player_Name = info.Other_Player_Name;
        this.chatstr = info.chatstr;
        // ArrayList is a reference type, so the copy shares the same item list.
        this.ItemList = info.ItemList;
        this.style = info.style;
        this.toMe = info.toMe;
        this.TemplateId = info.TemplateId;
        this.iconId = info.iconId;
    }
}
