/*
 * Runs the chat window over ChatPool's message store and the chat controller. The chosen channel
 * lives on the controller, so each Refresh rebuilds the line grid from ChatPool for that channel.
 * Common phrases are built once in Init and only fill the input line. Sending goes through the
 * controller after masking.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The chat window: the history of the chosen channel, an input line and a list of common
/// phrases. Lines and phrases are copies of the template children lineItem and wordItem.
/// </summary>
public class ChatPanel : BasePanel
{
    public UIGrid lineGrid;
    public ChatLineItem lineItem;
    public UIInput input;
    public GameObject wordObj;
    public UIGrid wordGrid;
    public WordLabelItem wordItem;
    public GameObject btnSend;
    public GameObject tabAll;
    public GameObject tabWorld;
    public GameObject tabGuild;
    public GameObject tabPrivate;

    private ChatController chatController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT) as ChatController; }
    }

    public override IEnumerator Init()
    {
        // Templates stay hidden; only their copies show.
        lineItem.gameObject.SetActive(false);
        wordItem.gameObject.SetActive(false);
        wordObj.SetActive(false);
        // Moving the phrase grid under wordObj lets one toggle hide and show every phrase.
        wordGrid.transform.parent = wordObj.transform;
        foreach (ChatCommonInfo info in ChatPool.GetCommonLanguageTable().Values)
        {
            GameObject go = NGUITools.AddChild(wordGrid.gameObject, wordItem.gameObject);
            go.SetActive(true);
            go.GetComponent<WordLabelItem>().SetItemValue(info.content);
            // One row per common-language entry, each routed to WordChose.
            UIEventListener.Get(go).onClick = WordChose;
        }
        wordGrid.Reposition();
        UIEventListener.Get(btnSend).onClick = delegate { OnSend(); };
        UIEventListener.Get(tabAll).onClick = delegate { OnAll(); };
        UIEventListener.Get(tabWorld).onClick = delegate { OnWorld(); };
        UIEventListener.Get(tabGuild).onClick = delegate { OnGuild(); };
        UIEventListener.Get(tabPrivate).onClick = delegate { OnPrivate(); };
        ArenaPanel.Button(gameObject, "BtnWords").onClick = go => OnShowWords();
        // Base initialization runs after the panel's own setup.
        return base.Init();
    }

    public override void Refresh()
    {
        base.Refresh();
        // The template may sit in the grid itself: every other child goes.
        for (int i = lineGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = lineGrid.transform.GetChild(i).gameObject;
            if (child != lineItem.gameObject)
            {
                // Unparented first because Destroy waits until the frame ends, and the Reposition
                // below would otherwise still lay out the old rows.
                child.transform.parent = null;
                Destroy(child);
            }
        }
        // Lines come in the order ChatPool returns them for the channel.
        foreach (ChatMsgInfo msg in ChatPool.GetPanelMsg(chatController.m_eChannelStyle))
        {
            GameObject go = NGUITools.AddChild(lineGrid.gameObject, lineItem.gameObject);
            go.SetActive(true);
            go.GetComponent<ChatLineItem>().SetItemValue(msg);
        }
        lineGrid.Reposition();
    }

    public void OnAll()
    {
        ShowChannel(ChatPool.e_ChannelStyle.All);
    }

    public void OnWorld()
    {
        ShowChannel(ChatPool.e_ChannelStyle.World);
    }

    public void OnGuild()
    {
        ShowChannel(ChatPool.e_ChannelStyle.Guild);
    }

    public void OnPrivate()
    {
        ShowChannel(ChatPool.e_ChannelStyle.Private);
    }

    private void ShowChannel(ChatPool.e_ChannelStyle style)
    {
        // Kept on the controller, so the tab choice outlives this panel.
        chatController.m_eChannelStyle = style;
        Refresh();
    }

    public void OnSend()
    {
        string text = input.value;
        // Empty or whitespace-only text is ignored and stays in the input.
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.Trim()))
        {
            return;
        }
        // Shielded words go out masked ("***").
        chatController.SendMsg(ShieldedWordPool.CheckStr(text));
        // Cleared only after a send.
        input.value = string.Empty;
    }

    public void OnShowWords()
    {
        wordObj.SetActive(!wordObj.activeSelf);
    }

    /// <summary>
    /// A common phrase was picked: it goes into the input line.
    /// </summary>
    public void WordChose(GameObject go)
    {
        WordLabelItem item = go.GetComponent<WordLabelItem>();
        if (item != null)
        {
            // Replaces whatever was typed with the phrase.
            input.value = (string)item.GetItemValue();
        }
        // The list closes even if the clicked row had no phrase.
        wordObj.SetActive(false);
    }
}
