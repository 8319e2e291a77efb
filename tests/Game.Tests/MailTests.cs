/*
 * Exercises the mailbox through MailPanel and MailController. Some tests connect a scripted
 * GameServer that answers the panel's list, read, collect and delete requests. Others feed list
 * and delete replies straight into MsgDispatcher through the List and Reply helpers. Open waits
 * for the start panel before showing the mailbox. Title reads rows of Wrap_Mail, whose children
 * are reused, and returns null for a hidden row. After a collect, the server's next list reply
 * replaces the shown mails, which is how the tests see a mail leave.
 */
using System;
using GameClientNet;
using Server;
using UnityEngine;
using Util;
using Xunit;

public class MailTests : IDisposable
{
    /// <summary>
    /// Text fields use %20 for a space, which the client reads as one. The last reply for the
    /// collect request is the list sent again.
    /// </summary>
    const string Script = "3001 3002 b:2 b:1 i:1 b:0 l:1700000000000 t:2|Welcome%20gift b:0 i:2 b:0 l:1700003600000 t:2|Harbour%20news\n"
        + "3003 3004 b:1 i:1 b:1 l:1700000000000 t:2|Welcome%20gift t:2|500%20gold b:1 s:2 i:500 b:0\n"
        + "3007 3008 i:1\n3007 41012 b:1 b:2 i:1500\n3007 3010 b:1\n"
        + "3007 3002 b:2 b:0 i:2 b:0 l:1 t:2|Harbour%20news b:0 i:3 b:0 l:2 t:2|Fleet%20orders";
    GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        server?.Stop();
    }

    void Serve(string script)
    {
        server = StartTests.Serve(script);
    }

    static MailController Mails() { return (MailController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL); }

    static MailPanel Open()
    {
        // After the boot has shown the start panel, as a person opens it.
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is StartPanel));
        PanelManager.GetInstance().ShowPanel(Config.MailPanel);
        MailPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = MailPanel.GetInstance()) != null && panel.gameObject.activeInHierarchy));
        return panel;
    }

    static string Title(MailPanel panel, int i)
    {
        Transform item = panel.Wrap_Mail.transform.GetChild(i);
        // Unused rows stay as inactive children, so null marks the end of the list.
        return item.gameObject.activeSelf ? item.GetComponent<MailItem>().titelLabel.text : null;
    }

    [Fact]
    public void MailboxListsReadsAndCollectsThroughTheServer()
    {
        StartTests.InGame();
        Serve(Script);
        MailPanel panel = Open();
        // The count shows the mails held against a capacity of 50.
        Assert.True(StartTests.RunUntil(() => panel.MailCountLabel.text == "2/50"));
        Assert.Equal("Welcome gift", Title(panel, 0));
        Assert.Equal("Harbour news", Title(panel, 1));
        Assert.True(panel.mailChannel[0].GetComponent<UIToggle>().value);
        // The detail's buttons show only once a mail is open; revenge only on an attack mail.
        Assert.False(panel.buttonDelete.activeInHierarchy || panel.awardBtn.activeInHierarchy);

        UICamera.Notify(panel.Wrap_Mail.transform.GetChild(0).gameObject, "OnClick", null);
        // Opening a mail requests its detail; the body text arriving shows the read reply was
        // handled.
        Assert.True(StartTests.RunUntil(() => panel.TextLabel.text == "500 gold"));
        Assert.True(panel.MailDetail.activeSelf);
        Assert.True(panel.awardBtn.activeInHierarchy);
        Assert.False(panel.revengeButton.activeInHierarchy);
        Assert.Equal("500", panel.awardGrid.transform.GetChild(0).GetComponent<CurrencyOrItem>().numLabel.text);

        UICamera.Notify(panel.awardBtn, "OnClick", null);
        // Collecting sends one request that is answered by several replies. The last is a fresh
        // list whose second row is Fleet orders.
        Assert.True(StartTests.RunUntil(() => Title(panel, 1) == "Fleet orders"));
        Assert.Equal(1500, GameManager.GetInstance().GetPlayer().gold);
        Assert.Null(Mails().GetMail(1));
        Assert.False(panel.MailDetail.activeSelf);
        // The list shows no part of the closed detail; the close goes to the main screen.
        Assert.False(panel.TitleLabel.gameObject.activeInHierarchy);
        UICamera.Notify(panel.transform.Find("BtnClose").gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is PlayerPanel));
    }

    [Fact]
    public void CollectAllTakesTheAttachmentsOfEveryRewardMail()
    {
        StartTests.InGame();
        // Two of the three mails carry rewards. Collecting all is answered with the currencies and
        // a list holding only News.
        Serve("3001 3002 b:3 b:1 i:1 b:0 l:1 t:2|Gift b:1 i:2 b:0 l:2 t:2|Prize b:0 i:3 b:0 l:3 t:2|News\n"
            + "3013 41012 b:2 b:2 i:1500 b:1 i:100\n3013 3002 b:1 b:0 i:3 b:0 l:3 t:2|News");
        MailPanel panel = Open();
        Assert.True(StartTests.RunUntil(() => panel.MailCountLabel.text == "3/50"));

        UICamera.Notify(panel.mailListObj.transform.Find("BtnGetAll").gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => panel.MailCountLabel.text == "1/50"));
        Assert.Equal(new[] { "News", null }, new[] { Title(panel, 0), Title(panel, 1) });
        Assert.Equal(1500, GameManager.GetInstance().GetPlayer().gold);
        Assert.Equal(100, GameManager.GetInstance().GetPlayer().Diamond);
    }

    static ByteBuffer Reply(Action<ByteBuffer> write)
    {
        // Writes the body, then wraps its bytes in a new ByteBuffer so the dispatched reader
        // starts at the first byte.
        ByteBuffer b = new ByteBuffer();
        write(b);
        return new ByteBuffer(b.ToBytes());
    }

    static void List(params byte[] types)
    {
        MsgDispatcher.Dispatch(3002, Reply(b =>
        {
            // The reply starts with its mail count. Mail i gets id i + 1, the given type and the
            // title m plus its id, so List(1, 0) gives mail 1 type 1 and mail 2 type 0.
            b.WriteByte((byte)types.Length);
            for (int i = 0; i < types.Length; i++)
            {
                b.WriteByte(types[i]); b.WriteInt32(i + 1); b.WriteByte(1); b.WriteInt32(0); b.WriteInt32(0); b.WriteStringByInt16("2|m" + (i + 1));
            }
        }));
    }

    [Fact]
    public void RevengeFromAnAttackMailFightsItsAttacker()
    {
        BattleTests.Fleet();
        Serve("3001 3002 b:1 b:2 i:4 b:0 l:1 t:2|Raid\n"
            + "3003 3004 b:2 i:4 b:1 l:1 t:2|Raid t:2|Raid b:0 b:0 b:1 i:901 t:Ann i:5000 i:30\n46405 46406 b:0 b:1 b:1 s:20001");
        PanelManager.GetInstance().ShowPanel(Config.MailPanel);
        MailPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = MailPanel.GetInstance()) != null && panel.MailCountLabel.text == "1/50"));
        // The raid mail's type lists it on the second tab, so that tab is chosen before the first
        // row is opened.
        UICamera.Notify(panel.mailChannel[1], "OnClick", null);
        UICamera.Notify(panel.Wrap_Mail.transform.GetChild(0).gameObject, "OnClick", null);
        // The read reply names attacker 901, and the revenge button shows for it.
        Assert.True(StartTests.RunUntil(() => Mails().CheckMail != null && Mails().CheckMail.AtkID == 901));
        Assert.True(panel.revengeButton.activeInHierarchy);
        UICamera.Notify(panel.revengeButton, "OnClick", null);
        // Waits with a bound of 300 for the battle state that the revenge reply leads to.
        Assert.True(StartTests.RunUntil(() => BattleController.gameState == FightStatus.Battle, 300));
    }

    [Fact]
    public void TabsListTheirOwnMailsAndChoseAllTicksTheListedOnes()
    {
        StartTests.InGame();
        MailPanel panel = Open();
        // With types 0, 1, 2 and 3, tab 1 lists only m3 and tab 2 only m4. Tab 0 lists m1 and m2,
        // while the count covers all four.
        List(0, 1, 2, 3);
        UICamera.Notify(panel.mailChannel[1], "OnClick", null);
        Assert.Equal(new[] { "m3", null }, new[] { Title(panel, 0), Title(panel, 1) });
        UICamera.Notify(panel.mailChannel[2], "OnClick", null);
        Assert.Equal(new[] { "m4", null }, new[] { Title(panel, 0), Title(panel, 1) });
        UICamera.Notify(panel.mailChannel[0], "OnClick", null);
        Assert.Equal(new[] { "m1", "m2", null }, new[] { Title(panel, 0), Title(panel, 1), Title(panel, 2) });
        Assert.Equal("4/50", panel.MailCountLabel.text);

        // Chose all ticks the rows shown on tab 0, m1 and m2; the hidden third row stays unticked.
        UICamera.Notify(panel.mailListObj.transform.Find("BtnChoseAll").gameObject, "OnClick", null);
        Assert.True(panel.Wrap_Mail.transform.GetChild(1).GetComponent<MailItem>().toggle.value);
        Assert.False(panel.Wrap_Mail.transform.GetChild(2).GetComponent<MailItem>().toggle.value);
    }

    [Fact]
    public void PlainMailIsDeletedButARewardMailIsKept()
    {
        StartTests.InGame();
        MailPanel panel = Open();
        List(1, 0);
        // Mail 1 has type 1, and OnDeleteMail leaves it in the controller.
        Mails().CheckMail = Mails().GetMail(1);
        panel.OnDeleteMail();
        Assert.NotNull(Mails().GetMail(1));

        Mails().CheckMail = Mails().GetMail(2);
        // The delete reply for id 2 is dispatched directly. It removes mail 2, clears the opened
        // mail and lowers the count to 1/50.
        MsgDispatcher.Dispatch(3012, Reply(b => b.WriteInt32(2)));
        Assert.Null(Mails().GetMail(2));
        Assert.Null(Mails().CheckMail);
        Assert.Equal("1/50", panel.MailCountLabel.text);
    }

    [Fact]
    public void EmptyMailboxShowsNoMail()
    {
        StartTests.InGame();
        MailPanel panel = Open();
        List(0, 0);
        // A list with no mails replaces the earlier two, leaving 0/50 and every row hidden.
        List();
        Assert.Equal("0/50", panel.MailCountLabel.text);
        Assert.Null(Title(panel, 0));
    }
}
