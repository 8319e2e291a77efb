/*
 * Tests the options and other top-bar features: music and reminder switches saved through
 * PlayerPrefs, announcements from a LoginServer, the GM command buttons and GM question panel, the
 * exit dialog, buying energy and gift codes. Tests that touch preferences point
 * Application.persistentDataPath at a fresh temporary folder, and Dispose restores the saved path.
 * Where the client's own bytes matter, Listen accepts the client on a bare TcpListener and reads
 * its frames with a BinaryReader. The test then writes replies back on the same stream.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GameClientNet;
using Server;
using UnityEngine;
using Util;
using Xunit;

public class OptionsTests : IDisposable
{
    /// <summary>
    /// The path captured at construction, restored after each test because some tests replace it
    /// with a temporary folder of their own.
    /// </summary>
    private readonly string prefsPath = Application.persistentDataPath;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        Application.persistentDataPath = prefsPath;
    }

    static T Make<T>() where T : Component
    {
        // The prefab has the same name as the component type and is added under the panel
        // manager's base window.
        GameObject prefab = Resources.Load(typeof(T).Name) as GameObject;
        return NGUITools.AddChild(PanelManager.GetInstance().baseWindow, prefab).GetComponent<T>();
    }

    [Fact]
    public void MusicTurnedOffInTheOptionsStopsAndStaysOffAfterARestart()
    {
        // A new Guid gives each run an empty preferences folder, so no earlier choice is read.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "optbase-prefs-" + Guid.NewGuid());
        StartTests.InGame();
        MusicManager.instance.PlayMusic(AudioConfig.BG_Main);
        SoundOptionPanel options = Make<SoundOptionPanel>();
        options.Init();
        Assert.True(options.soundBg.openLable.gameObject.activeSelf);
        // Switching off the background music stops it, which leaves curBGM empty.
        options.soundBg.IsOpen = false;
        options.ChangeSoundBg();
        Assert.Equal(string.Empty, MusicManager.instance.curBGM);
        Assert.True(options.soundBg.closeLabel.gameObject.activeSelf);

        // A restart: the scene made anew and the settings read back from their file.
        string path = Application.persistentDataPath;
        // A single read is made under the original path. The test folder is restored before the
        // new scene, so the new scene reads the off setting saved there.
        Application.persistentDataPath = prefsPath;
        PlayerPrefs.GetInt("SoundBg");
        Application.persistentDataPath = path;
        StartTests.InGame();
        MusicManager.instance.PlayMusic(AudioConfig.BG_Main);
        // PlayMusic plays nothing while the saved setting is off. Only the background music was
        // switched, so sound effects stay on.
        Assert.Equal(string.Empty, MusicManager.instance.curBGM);
        options = Make<SoundOptionPanel>();
        options.Init();
        Assert.False(options.soundBg.IsOpen);
        Assert.True(options.soundEffect.IsOpen);
    }

    [Fact]
    public void AnnouncementsShowTheLoginServersTextAndClose()
    {
        StartTests.InGame();
        // The LoginServer maps /getAnnounce and /getMainAnnounce to their texts on port 18080.
        // Records are separated by && and a title from its text by |.
        LoginServer login = new LoginServer("/getAnnounce Welcome|Server opens&&Event|Double rewards\n/getMainAnnounce Docks closed", 18080);
        login.Start();
        try
        {
            // GetAnnounce runs as a coroutine on GameManager; the tip appears once the request is
            // answered.
            GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().GetAnnounce());
            Assert.True(StartTests.RunUntil(() => AnnounceTip.GetInstance() != null, 500));
            AnnounceItem[] items = AnnounceTip.GetInstance().announceTable.GetComponentsInChildren<AnnounceItem>();
            // The empty record between the two '&' is skipped.
            Assert.Equal(2, items.Length);
            Assert.Equal("Event", items[1].titleLabel.text);
            // Each description is given a trailing newline.
            Assert.Equal("Double rewards\n", items[1].desLabel.text);
            UICamera.Notify(AnnounceTip.GetInstance().transform.Find("BtnClose").gameObject, "OnClick", null);
            // The close button destroys the tip, so GetInstance returns null straight afterwards.
            Assert.Null(AnnounceTip.GetInstance());

            // The start panel's notice button: the main announcement, one untitled record.
            StartPanel start = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
            UICamera.Notify(start.BtnAnnounce, "OnClick", null);
            Assert.True(StartTests.RunUntil(() => AnnounceTip.GetInstance() != null, 500));
            Assert.Equal("Docks closed\n", AnnounceTip.GetInstance().announceTable.GetComponentInChildren<AnnounceItem>().desLabel.text);
        }
        finally
        {
            // Stopped in finally so the fixed port is released even when an assertion fails.
            login.Stop();
        }
    }

    // The GM test buttons' sends, read as the server reads them: length, id, body.
    static BinaryReader Listen(out TcpListener listener)
    {
        // Port 0 lets the system choose a free port, and the client is then pointed at it.
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port, (int)NetType.GATEWAY_NET);
        // AcceptTcpClient blocks until the client connects. The 5000 ms receive timeout makes a
        // missing frame fail the test instead of hanging it.
        TcpClient client = listener.AcceptTcpClient();
        client.ReceiveTimeout = 5000;
        StartTests.RunUntil(() => NetManager.GetInstance().Connected, 500);
        // Each frame read back is an Int16 length counting the id and body, then the Int16 id,
        // then the body. BinaryReader reads little-endian, as ByteBuffer writes.
        return new BinaryReader(client.GetStream());
    }

    [Fact]
    public void GmCommandTypedIntoTestBtnGoesToTheServerAndAnEmptyFieldSendsNothing()
    {
        StartTests.InGame();
        TcpListener listener;
        BinaryReader server = Listen(out listener);
        try
        {
            TestBtn gm = Make<TestBtn>();
            gm.btn3Id.value = "8001";
            gm.btn31Id.value = "";
            // An empty second field fails to parse before anything is sent, so the first frame
            // read below comes from the later call.
            Assert.Throws<FormatException>(() => gm.Btn3());
            gm.btn31Id.value = "1";
            gm.Btn3();
            // Two frames arrive. Length 4 is 2 id bytes + 2 body bytes; length 5 adds one more
            // byte, the 3 read last.
            Assert.Equal(new short[] { 4, 9101, 8001 }, new[] { server.ReadInt16(), server.ReadInt16(), server.ReadInt16() });
            Assert.Equal(new short[] { 5, 9103, 8001 }, new[] { server.ReadInt16(), server.ReadInt16(), server.ReadInt16() });
            Assert.Equal(3, server.ReadByte());
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void GmQuestionListAndSendsLeftComeIntoTheGmController()
    {
        Player player = StartTests.InGame();
        GmOnLineContoller gm = (GmOnLineContoller)player.GetHandler(HandlerType.GmOnline);
        ByteBuffer b = new ByteBuffer();
        b.WriteByte(7); b.WriteByte(1);
        b.WriteInt32(31); b.WriteByte(1); b.WriteByte(0); b.WriteByte(2);
        b.WriteStringByInt16("Lag"); b.WriteStringByInt16("Slow harbour"); b.WriteStringByInt16("Fixed");
        // The list reply is dispatched straight to MsgDispatcher. asknums becomes 7, and the first
        // question's reply text and type 2 are stored.
        MsgDispatcher.Dispatch(3482, new ByteBuffer(b.ToBytes()));
        Assert.Equal(7, gm.asknums);
        Assert.Equal("Fixed", gm.myaskinfo[0].GmReplyDesc);
        Assert.Equal(2, gm.myaskinfo[0].askType);
        // A one-byte reply to a send replaces the remaining count with 6.
        MsgDispatcher.Dispatch(3484, new ByteBuffer(new byte[] { 6 }));
        Assert.Equal(6, gm.asknums);
    }

    [Fact]
    public void TheGmPanelListsTheServersRepliesAndSendsAFilledQuestionOnlyWhileSendsAreLeft()
    {
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => TipPool.GetTipInfo(10088) != null));
        GmOnLineContoller gm = (GmOnLineContoller)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline);
        GameServer server = new GameServer("3481 3482 b:5 b:1 i:31 b:1 b:0 b:0 t:Lag t:Slow%20harbour t:Fixed%20today\n3483 3484 b:4");
        server.Start();
        try
        {
            NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
            Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
            PanelManager.GetInstance().ShowPanel("Gm0nlinepanel");
            Gm0nlinepanel panel = null;
            Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetCurrentPanel() as Gm0nlinepanel) != null));
            Assert.DoesNotContain(panel.myasklist, r => r.gameObject.activeSelf);
            // No sends known yet: nothing goes.
            UICamera.Notify(panel.askPanel.transform.Find("BtnSend").gameObject, "OnClick", null);
            Assert.Equal("No questions left today", Tip());

            // BtnReply asks for the reply list. The scripted answer holds one question with its GM
            // reply and sets the sends left.
            UICamera.Notify(panel.transform.Find("BtnReply").gameObject, "OnClick", null);
            MyAskListItem reply = null;
            Assert.True(StartTests.RunUntil(() => (reply = panel.GmGrid.GetComponentInChildren<MyAskListItem>()) != null));
            Assert.Equal("Lag", reply.myAskEnum.text);
            // Opening the reply shows both texts and clears its corner mark.
            UICamera.Notify(reply.gameObject, "OnClick", null);
            Assert.Equal("Slow harbour|Fixed today", panel.myAskDesc.text + "|" + panel.gmReplyDesc.text);
            Assert.False(reply.uiCornerMark.activeSelf);

            UICamera.Notify(panel.transform.Find("BtnAsk").gameObject, "OnClick", null);
            // Choosing the second ask type sets the shared static curAskType.
            UICamera.Notify(panel.itemlist[1].gameObject, "OnClick", null);
            Assert.Equal(MyAskEnumItem.askType.set, MyAskEnumItem.curAskType);
            panel.myTitle1.value = "Settings";
            UICamera.Notify(panel.askPanel.transform.Find("BtnSend").gameObject, "OnClick", null);
            // With only the title filled, the send is refused; [^1] reads the newest float tip.
            Assert.Equal("Please fill in the title and the question", TipManager.GetInstance().panelObj.GetComponentsInChildren<FloatTip>()[^1].contentLabel.text);
            panel.questionsInfo1.value = "The sound stays off";
            UICamera.Notify(panel.askPanel.transform.Find("BtnSend").gameObject, "OnClick", null);
            // The filled question is sent and the title field cleared. The server's reply sets the
            // count of sends left to 4.
            Assert.Equal(string.Empty, panel.myTitle1.value);
            Assert.True(StartTests.RunUntil(() => gm.asknums == 4));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void TheExitDialogOpensOnTheBackKeyAndItsOkQuits()
    {
        StartTests.InGame();
        // Escape is held for one frame only and then released, so the back key is seen once.
        Input.pressed = KeyCode.Escape;
        EngineLoop.Step();
        Input.pressed = KeyCode.None;
        ExitAppliton exit = null;
        Assert.True(StartTests.RunUntil(() => (exit = ExitAppliton.GetInstance()) != null));
        try
        {
            UICamera.Notify(exit.transform.Find("BtnOk").gameObject, "OnClick", null);
            // OK sets quitRequested instead of ending the process; finally clears it for later
            // tests.
            Assert.True(Application.quitRequested);
        }
        finally
        {
            Application.quitRequested = false;
        }
    }

    // The options as a person reaches them: the player bar's icon opens the player's detail.
    static PlayerDetail Detail()
    {
        PlayerTitle title = PlayerTitle.GetInstance();
        title.gameObject.SetActive(true);
        UICamera.Notify(title.playerIcon.gameObject, "OnClick", null);
        EngineLoop.Step();
        return title.playerDetail;
    }

    [Fact]
    public void TheMainScreenShowsTheTopBarWhichOpensTheOptionsBuysEnergyAndOpensTheChat()
    {
        Player player = StartTests.InGame();
        // The energy purchase request is answered twice; the test needs only energy 80 and
        // diamonds 1450 from those replies.
        GameServer server = new GameServer("11909 11910 b:1 i:80 i:1450\n11909 41012 b:1 b:1 i:1450");
        server.Start();
        try
        {
            NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
            Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
            PanelManager.GetInstance().ShowPanel(Config.PlayerPanel);
            Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is PlayerPanel));
            PlayerTitle title = PlayerTitle.GetInstance();
            Assert.True(title.gameObject.activeSelf);
            UICamera.Notify(title.playerIcon.gameObject, "OnClick", null);
            Assert.True(title.playerDetail.gameObject.activeSelf);

            // Buying energy goes through the server, and the diamond label changing to 1450 shows
            // the reply was handled.
            UICamera.Notify(title.transform.Find("BtnBuyEnergy").gameObject, "OnClick", null);
            Assert.True(StartTests.RunUntil(() => title.labDiamond.text == "1450"));
            Assert.Equal(80, player.Energy);
            UICamera.Notify(title.transform.Find("BtnChat").gameObject, "OnClick", null);
            Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is ChatPanel));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void TheMusicSwitchInThePlayersDetailStopsAndRestartsTheMusic()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "opt2-prefs-" + Guid.NewGuid());
        StartTests.InGame();
        MusicManager.instance.PlayMusic(AudioConfig.BG_Main);
        OpenCloseItem music = Detail().soundOption.soundBg;
        Assert.True(music.openLable.gameObject.activeSelf);
        // A click on the switch's scroll bar toggles it. The default of 1 passed to GetInt would
        // show if nothing had been saved.
        UICamera.Notify(music.scrollBar.gameObject, "OnClick", null);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundBg", 1));
        Assert.Equal(string.Empty, MusicManager.instance.curBGM);
        Assert.True(music.closeLabel.gameObject.activeSelf);
        // A second click turns the music back on and restarts the main track.
        UICamera.Notify(music.scrollBar.gameObject, "OnClick", null);
        Assert.Equal(AudioConfig.BG_Main, MusicManager.instance.curBGM);
    }

    [Fact]
    public void AReminderSwitchedOffIsKeptAndNoLongerScheduled()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "opt2-prefs-" + Guid.NewGuid());
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is StartPanel));
        UICamera.Notify(Detail().btnNotice, "OnClick", null);
        OptionNoticePanel panel = null;
        UIToggle[] toggles = null;
        // Both reminders start switched on, and the grid holds exactly two toggles.
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetCurrentPanel() as OptionNoticePanel) != null
            && (toggles = panel.noticeItemGroup.grid.GetComponentsInChildren<UIToggle>()).Length == 2 && toggles[0].value && toggles[1].value));
        // Untoggling the first reminder saves it as off immediately.
        UICamera.Notify(toggles[0].gameObject, "OnClick", null);
        Assert.False(NotificationManager.IsOn(1));
        // The next start schedules only the daily reminders left on (reminder 2 is a once-only one).
        NotificationManager.GetInstance().scheduled.Clear();
        NotificationManager.GetInstance().StartNotification();
        Assert.Empty(NotificationManager.GetInstance().scheduled);
        UICamera.Notify(panel.btnClose, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is StartPanel));
    }

    static string Tip()
    {
        GameObject tip = GameObject.Find("FloatTip");
        // GameObject.Find returns null when no float tip is shown, and a missing Unity object
        // tests false.
        return tip ? tip.GetComponent<FloatTip>().contentLabel.text : null;
    }

    [Fact]
    public void AGiftCodeGoesToTheServerAndItsReplyShowsAnEmptyOneIsNotSent()
    {
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => TipPool.GetTipInfo(42005) != null));
        TcpListener listener;
        BinaryReader server = Listen(out listener);
        try
        {
            GiftPackage gift = Detail().giftPackage;
            // An empty code shows a prompt and sends nothing, so the first frame read is the
            // GIFT-7 one.
            UICamera.Notify(gift.btnExchange, "OnClick", null);
            Assert.Equal("Please enter a gift code", Tip());
            gift.exchangeInput.value = "GIFT-7";
            UICamera.Notify(gift.btnExchange, "OnClick", null);
            // Length 10 is 2 id bytes + a 2-byte text length of 6 + the 6 UTF-8 bytes of GIFT-7.
            Assert.Equal(new short[] { 10, 3401, 6 }, new[] { server.ReadInt16(), server.ReadInt16(), server.ReadInt16() });
            Assert.Equal("GIFT-7", Encoding.UTF8.GetString(server.ReadBytes(6)));
            // Replies are written back on the same socket in the frame format Listen reads:
            // length, id, body.
            BinaryWriter reply = new BinaryWriter(server.BaseStream);
            // Length 3 is the 2-byte id plus a 1-byte result.
            reply.Write((short)3); reply.Write((short)3402); reply.Write((byte)2);
            Assert.True(StartTests.RunUntil(() => Tip() == "This gift code has already been used", 500));
            // Exchanged, with 100 diamonds: the rewards (3406) float up.
            reply.Write((short)3); reply.Write((short)3402); reply.Write((byte)1);
            // Length 10 is 2 id bytes, two single bytes, an Int16 and an Int32 holding 100.
            reply.Write((short)10); reply.Write((short)3406); reply.Write((byte)1); reply.Write((byte)1); reply.Write((short)1); reply.Write(100);
            Assert.True(StartTests.RunUntil(() => Tip() == "Gift code exchanged" && GameObject.Find("FloatIconTip") != null, 500));
            Assert.Equal("Diamonds +100", GameObject.Find("FloatIconTip").GetComponent<FloatIconTip>().contentLabel.text);
        }
        finally
        {
            listener.Stop();
        }
    }
}
