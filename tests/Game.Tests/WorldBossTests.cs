/*
 * Tests the world boss screens of the game client end to end: each builds server messages with
 * ByteBuffer, feeds them through MsgDispatcher or a loopback socket, and checks what
 * WorldBossPanel, its sub-groups and WorldBossController then hold. Open is the shared setup:
 * fleet first, then the boss table entry, then an info and a top-rank message, and only then the
 * panel. The tests share singletons (GameManager, PanelManager, NetManager), so the socket tests
 * close the connection and stop their server in finally blocks. Interface updates that may arrive
 * late are awaited with StartTests.RunUntil and a bound, not read at once.
 */
using UnityEngine;
using Util;
using Xunit;

public class WorldBossTests
{
    /// <summary>
    /// Returns the player's handler registered under HandlerType.WorldBoss; the cast throws if that
    /// handler is not a WorldBossController. Tests read and set its team, member list and current
    /// guild directly.
    /// </summary>
    static WorldBossController Boss()
    {
        return (WorldBossController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss);
    }

    /// <summary>
    /// Writes a message body through the callback, then builds a second buffer from ToBytes so the
    /// receiver gets a buffer holding exactly the written bytes to read.
    /// </summary>
    static ByteBuffer Buf(System.Action<ByteBuffer> write)
    {
        ByteBuffer b = new ByteBuffer();
        write(b);
        return new ByteBuffer(b.ToBytes());
    }

    // CMSG_BOSS_INFO: state, boss id, killer, start in, alive time, bonus %, captain, nation.
    static ByteBuffer Info(byte state, string killer)
    {
        // Writes boss id 1, an alive time of 0, a bonus of 10 and zeros for the rest; only state
        // and killer vary, and Open passes state 2 with an empty killer.
        return Buf(b => { b.WriteByte(state); b.WriteUInt16(1); b.WriteStringByInt16(killer); b.WriteInt32(0); b.WriteUInt16(0); b.WriteUInt16(10); b.WriteUInt16(0); b.WriteByte(0); });
    }

    // CMSG_BOSS_TOP_RANK: count, hp %, players (name, damage), guilds (name, damage), own rank and damage.
    static ByteBuffer Top(float hp)
    {
        // The HP float goes in as the four raw bytes from BitConverter, so the byte order is the
        // machine's. The fixed body holds two players (Ann 900, Bob 500), one guild (Fleet 1400),
        // and own rank 3 with 100 damage; the panel prints hp with two decimals, so 80.5 shows as
        // "80.50%".
        return Buf(b =>
        {
            b.WriteByte(2); b.WriteByteArray(System.BitConverter.GetBytes(hp));
            b.WriteByte(2); b.WriteStringByInt16("Ann"); b.WriteInt32(900); b.WriteStringByInt16("Bob"); b.WriteInt32(500);
            b.WriteByte(1); b.WriteStringByInt16("Fleet"); b.WriteInt32(1400);
            b.WriteInt32(3); b.WriteInt32(100);
        });
    }

    // In game with the player's fleet, the boss fighting at 80.5% HP, its panel open.
    static WorldBossPanel Open()
    {
        // Waits for WarshipPool to have boss id 1, the id that Info writes, before any boss
        // message is dispatched.
        BattleTests.Fleet();
        Assert.True(StartTests.RunUntil(() => WarshipPool.GetWorldBossInfo(1) != null, 500));
        MsgDispatcher.Dispatch(6102, Info(2, ""));
        MsgDispatcher.Dispatch(6106, Top(80.5f));
        PanelManager.GetInstance().ShowPanel(Config.WorldBossPanel);
        WorldBossPanel panel = null;
        // Waits until the panel exists and has filled its HP label, so callers can compare text at
        // once.
        Assert.True(StartTests.RunUntil(() => (panel = WorldBossPanel.GetInstance()) != null && panel.Label_Hp.text != "", 200));
        return panel;
    }

    /// <summary>
    /// Joins the texts of active rows: a player row gives rank and name with no space between them
    /// ("1Ann"), and any other row is read as a guild row and gives only its name. Inactive
    /// children are skipped, and the trailing space is trimmed.
    /// </summary>
    static string Labels(UIGrid grid)
    {
        string s = "";
        foreach (Transform t in grid.transform)
        {
            if (t.gameObject.activeSelf) s += t.GetComponent<WorldPlayerItem>() != null ? t.GetComponent<WorldPlayerItem>().Label_Rank.text + t.GetComponent<WorldPlayerItem>().Label_Name.text + " " : t.GetComponent<WorldBossGuildRankItem>().label_name.text + " ";
        }
        return s.Trim();
    }

    [Fact]
    public void BossPanelShowsHpAndAFightEndsOnTheBalancePanel()
    {
        WorldBossPanel panel = Open();
        Assert.Equal("80.50%", panel.Label_Hp.text);

        // An open panel takes a new top-rank message at once: the label reads "61.00%" with no
        // wait.
        MsgDispatcher.Dispatch(6106, Top(61f));
        Assert.Equal("61.00%", panel.Label_Hp.text);
        // The fight result carries 30, damage 1234, 3 and 0; the balance panel opens and its
        // damage label should read "1234".
        MsgDispatcher.Dispatch(6112, Buf(b => { b.WriteUInt16(30); b.WriteInt32(1234); b.WriteInt32(3); b.WriteUInt16(0); }));
        WorldBossFightBalancePanel balance = null;
        Assert.True(StartTests.RunUntil(() => (balance = PanelManager.GetInstance().GetPanel(Config.WorldBossFightBalancePanel) as WorldBossFightBalancePanel) != null && balance.gameObject.activeSelf, 200));
        // The return value is ignored here; the assertion below fails if the text never arrives.
        StartTests.RunUntil(() => balance.damage.text != "", 50);
        Assert.Equal("1234", balance.damage.text);
    }

    // A fight from the panel: the server sends the boss (6110), the client fights it and reports the damage its
    // ships dealt (6111); the boss's warship row is its own, so the team keeps the player's ship names; the balance
    // panel's exit goes back.
    [Fact]
    public void ABossFightReportsTheDamageTheBattleDealt()
    {
        WorldBossPanel panel = Open();
        WarshipController ships = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        // Only the first of five slots holds a ship, 20001, which the fleet setup names "Bulwark".
        Boss().ShipOnTeamList = new System.Collections.Generic.List<AbsWarship> { ships.GetWarship(20001), null, null, null, null };
        panel.ShowTeam();
        Assert.Equal("Bulwark", panel.bossTeam.teamList[0].labName.text);
        panel.Back(); // the fight button is on the main page
        // Port 0 lets the system pick a free port; BattleTests.Connect points the client's
        // connection at this listener.
        System.Net.Sockets.TcpListener server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        try
        {
            System.Net.Sockets.TcpClient c = BattleTests.Connect(server);
            UICamera.Notify(panel.Btn_Fight, "OnClick", null);
            // The click must send 6109 before the test answers with 6110: boss HP 80.5 and a zero
            // byte.
            BattleTests.Request(c, 6109);
            BattleTests.Reply(c, 6110, b => { b.WriteByteArray(System.BitConverter.GetBytes(80.5f)); b.WriteByte(0); });
            // The report is awaited with a longer bound of 6000 because the battle runs before the
            // client sends 6111. Its body is a byte, then the damage as int32, and only damage > 0
            // is checked.
            ByteBuffer report = BattleTests.Request(c, 6111, 6000);
            byte head;
            int damage;
            report.ReadByte(out head); report.ReadInt32(out damage);
            Assert.True(damage > 0);
            BattleTests.Reply(c, 6112, b => { b.WriteUInt16(30); b.WriteInt32(1234); b.WriteInt32(3); b.WriteUInt16(0); });
            WorldBossFightBalancePanel balance = null;
            Assert.True(StartTests.RunUntil(() => (balance = PanelManager.GetInstance().GetPanel(Config.WorldBossFightBalancePanel) as WorldBossFightBalancePanel) != null && balance.gameObject.activeSelf, 200));
            // The balance panel's exit should make WorldBossPanel the current panel again.
            UICamera.Notify(balance.transform.Find("BtnExit").gameObject, "OnClick", null);
            Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is WorldBossPanel, 500));
        }
        finally
        {
            // The client connection is closed before the listener stops, even on failure, so later
            // tests do not inherit an open connection.
            GameClientNet.NetManager.GetInstance().CloseNet();
            server.Stop();
        }
    }

    [Fact]
    public void DamageFeedAndRankingsListInOrder()
    {
        WorldBossPanel panel = Open();
        // The damage feed is a count, then name, a byte and damage for each entry; entries keep
        // their order, and the first shows as "+300".
        MsgDispatcher.Dispatch(6108, Buf(b => { b.WriteByte(2); b.WriteStringByInt16("Ann"); b.WriteByte(1); b.WriteInt32(300); b.WriteStringByInt16("Bob"); b.WriteByte(1); b.WriteInt32(120); }));
        Assert.True(StartTests.RunUntil(() => panel.damageItemList.Count > 1 && panel.damageItemList[1].label_name.text == "Bob", 200));
        Assert.Equal("+300", panel.damageItemList[0].label_damage.text);

        // The rank page is opened before 6116 arrives so that the reply fills RankPlayerGrid.
        panel.ShowPlayerRank();
        MsgDispatcher.Dispatch(6116, Buf(b =>
        {
            // Total 2 and page 1, then rows of id, byte, name, byte, guild and damage, then two
            // zero ints. The ranks shown are 1 and 2 while the ids are 7 and 8, so the rank label
            // comes from row order.
            b.WriteUInt16(2); b.WriteByte(1);
            b.WriteInt32(7); b.WriteByte(1); b.WriteStringByInt16("Ann"); b.WriteByte(30); b.WriteStringByInt16("Fleet"); b.WriteInt32(900);
            b.WriteInt32(8); b.WriteByte(1); b.WriteStringByInt16("Bob"); b.WriteByte(20); b.WriteStringByInt16(""); b.WriteInt32(500);
            b.WriteInt32(0); b.WriteInt32(0);
        }));
        Assert.Equal("1Ann 2Bob", Labels(panel.RankPlayerGrid));
        Assert.Equal("1/1", panel.label_PageNum_player.text);

        panel.ShowGuild();
        MsgDispatcher.Dispatch(6118, Buf(b =>
        {
            b.WriteUInt16(2); b.WriteByte(1);
            // Guild rows are id, name, byte and damage, followed by a trailer of zeros and an
            // empty name.
            b.WriteInt32(1); b.WriteStringByInt16("Fleet"); b.WriteByte(3); b.WriteInt32(1400);
            b.WriteInt32(2); b.WriteStringByInt16("Navy"); b.WriteByte(2); b.WriteInt32(700);
            b.WriteInt32(0); b.WriteInt32(0); b.WriteStringByInt16(""); b.WriteByte(0); b.WriteInt32(0);
        }));
        Assert.Equal("Fleet Navy", Labels(panel.RankGuildGrid));
        // Back leaves the rankings for the boss page, and the boss page for the war centre.
        UICamera.Notify(panel.transform.Find("BtnBack").gameObject, "OnClick", null);
        // The second Back is needed: the first leaves the rankings for the boss page, and only
        // this one reaches WarCenterPanel.
        UICamera.Notify(panel.transform.Find("BtnBack").gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is WarCenterPanel, 200));
    }

    // Opened from the war centre as a person does: the info and top-rank replies give the HP; a paid relive
    // after a fight brings the fight button back with its bonus.
    [Fact]
    public void PanelOpenedFromTheWarCentreShowsHpAndAPaidReliveReopensTheFight()
    {
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => WarshipPool.GetWorldBossInfo(1) != null, 500));
        // Each script line pairs a request id with its reply id and typed fields. 6102 follows the
        // field order Info writes, 6106 carries HP 42.5 with empty lists, and 6114 carries 20.
        Server.GameServer server = new Server.GameServer("6101 6102 b:2 s:1 t: i:0 s:0 s:10 s:0 b:0\n6105 6106 b:0 f:42.5 b:0 b:0 i:0 i:0\n6113 6114 s:20");
        server.Start();
        try
        {
            // The client connects as the gateway connection to the script server's port.
            GameClientNet.NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
            Assert.True(StartTests.RunUntil(() => GameClientNet.NetManager.GetInstance().Connected));
            PanelManager.GetInstance().ShowPanel(Config.WarCenterPanel);
            WarCenterPanel center = null;
            Assert.True(StartTests.RunUntil(() => (center = WarCenterPanel.GetInstance()) != null, 200));
            // The button alone must bring about the info and top-rank replies; "42.50%" proves
            // that both arrived.
            UICamera.Notify(center.btnWorldBoss, "OnClick", null);
            WorldBossPanel panel = null;
            Assert.True(StartTests.RunUntil(() => (panel = WorldBossPanel.GetInstance()) != null && panel.Label_Hp.text == "42.50%", 500));
            Assert.True(panel.Btn_Fight.activeSelf);

            // A fight result sent while the panel is shown again switches it to the relive state:
            // the paid-relive button shows and the fight button hides.
            MsgDispatcher.Dispatch(6112, Buf(b => { b.WriteUInt16(30); b.WriteInt32(1234); b.WriteInt32(3); b.WriteUInt16(0); }));
            PanelManager.GetInstance().ShowPanel(Config.WorldBossPanel);
            Assert.True(StartTests.RunUntil(() => panel.Btn_AliveMoney.activeSelf && !panel.Btn_Fight.activeSelf, 200));
            // Paying sends 6113; the 6114 reply brings the fight button back, and its 20 shows as
            // the bonus "20%".
            UICamera.Notify(panel.Btn_AliveMoney, "OnClick", null);
            Assert.True(StartTests.RunUntil(() => panel.Btn_Fight.activeSelf && !panel.Btn_AliveMoney.activeSelf, 500));
            Assert.Equal("20%", panel.Label_AddNum.text);
        }
        finally
        {
            GameClientNet.NetManager.GetInstance().CloseNet();
            server.Stop();
        }
    }

    [Fact]
    public void GuildRowOpensItsMembersInOrderAndBackReturnsToTheGuilds()
    {
        WorldBossPanel panel = Open();
        panel.ShowGuild();
        MsgDispatcher.Dispatch(6118, Buf(b =>
        {
            b.WriteUInt16(1); b.WriteByte(1); b.WriteInt32(4); b.WriteStringByInt16("Fleet"); b.WriteByte(3); b.WriteInt32(1400);
            b.WriteInt32(0); b.WriteInt32(0); b.WriteStringByInt16(""); b.WriteByte(0); b.WriteInt32(0);
        }));
        GameObject row = panel.RankGuildGrid.GetComponentInChildren<WorldBossGuildRankItem>().gameObject;
        // The condition is never true, so this only lets two rounds pass before the click reaches
        // the new row; its result is ignored.
        StartTests.RunUntil(() => false, 2);
        UICamera.Notify(row, "OnClick", null);
        // Clicking a guild row stores that row's guild, id 4, as CurGuild.
        Assert.Equal(4, Boss().CurGuild.id);
        MsgDispatcher.Dispatch(6120, Buf(b =>
        {
            // Member rows are id, byte, name, byte, an int, a position byte and a gold int;
            // position 3 shows "President", 0 shows "Member", and the last int is the gold shown.
            b.WriteByte(2);
            b.WriteInt32(5); b.WriteByte(1); b.WriteStringByInt16("Ann"); b.WriteByte(30); b.WriteInt32(900); b.WriteByte(3); b.WriteInt32(500);
            b.WriteInt32(6); b.WriteByte(1); b.WriteStringByInt16("Bob"); b.WriteByte(20); b.WriteInt32(500); b.WriteByte(0); b.WriteInt32(120);
        }));
        string rows = "";
        foreach (WorldBossMemberItem m in panel.memberGroup.MemberGrid.GetComponentsInChildren<WorldBossMemberItem>())
        {
            rows += m.Label_Name.text + "/" + m.Label_Pos.text + "/" + m.Label_Gold.text + " ";
        }
        Assert.Equal("Ann/President/500 Bob/Member/120", rows.Trim());
        Assert.Equal("Fleet", panel.memberGroup.label_name.text);
        Assert.True(panel.memberGroup.gameObject.activeSelf);

        // Back from the member group hides it but keeps the panel on the guild ranking.
        panel.Back();
        Assert.False(panel.memberGroup.gameObject.activeSelf);
        Assert.Equal(WorldBossPanel.WorldBossPanelType.RankGuild, panel.bossPanelType);
    }

    // Six members a page: the pages turn within their count.
    [Fact]
    public void MemberPagesTurnWithinTheirCount()
    {
        WorldBossPanel panel = Open();
        BossGuildMemberGroup group = panel.memberGroup;
        group.gameObject.SetActive(true);
        // Seven members at six a page make two pages, and page two holds only P6. Next on the last
        // page stays at "2/2", and Last goes back to "1/2".
        for (int i = 0; i < 7; i++) Boss().MemberList.Add(new WorldBossPlayer { Name = "P" + i });
        group.Refresh();
        GameObject next = group.transform.Find("BtnNextMembers").gameObject;
        UICamera.Notify(next, "OnClick", null);
        Assert.Equal("2/2", group.label_page.text);
        Assert.Equal("P6", group.MemberGrid.GetComponentInChildren<WorldBossMemberItem>().Label_Name.text);
        UICamera.Notify(next, "OnClick", null);
        Assert.Equal("2/2", group.label_page.text);
        UICamera.Notify(group.transform.Find("BtnLastMembers").gameObject, "OnClick", null);
        Assert.Equal("1/2", group.label_page.text);
    }

    // Team page: dragging a slot onto another swaps them, onto a free-ship icon takes it off; the last ship stays.
    [Fact]
    public void TeamSlotsSwapAndFreeByDragButTheLastShipStays()
    {
        WorldBossPanel panel = Open();
        // Fleet message 4002 lists ships 20001 and 20003, each with the same filler fields,
        // followed by two trailing bytes.
        MsgDispatcher.Dispatch(4002, Buf(b =>
        {
            b.WriteByte(2);
            foreach (ushort id in new ushort[] { 20001, 20003 }) { b.WriteUInt16(id); b.WriteInt32(0); b.WriteUInt16(100); b.WriteByte(0); b.WriteByte(0); b.WriteByte(0); b.WriteInt32(0); b.WriteByte(0); }
            b.WriteByte(0); b.WriteByte(0);
        }));
        WarshipController ships = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        AbsWarship a = ships.GetWarship(20001), c = ships.GetWarship(20003);
        Boss().ShipOnTeamList = new System.Collections.Generic.List<AbsWarship> { a, c, null, null, null };
        panel.ShowTeam();
        Assert.Equal(a.shipName, panel.bossTeam.teamList[0].labName.text);

        System.Action<GameObject, GameObject> drag = (from, to) =>
        {
            // A drag component is added if the row lacks one, then a drag is started and dropped
            // on the target.
            ShipItemDragForBoss d = from.GetComponent<ShipItemDragForBoss>() ?? from.AddComponent<ShipItemDragForBoss>();
            d.StartDragging();
            d.StopDragging(to);
        };
        // Dropping slot 0 on slot 1 swaps their ships, so c moves to slot 0 and the row label
        // follows.
        drag(panel.bossTeam.teamList[0].gameObject, panel.bossTeam.teamList[1].gameObject);
        Assert.Same(c, Boss().ShipOnTeamList[0]);
        Assert.Equal(c.shipName, panel.bossTeam.teamList[0].labName.text);

        // A bare object carrying ShipIconForBoss serves as the drop target that takes a slot's
        // ship off the team.
        GameObject icon = new GameObject("icon", typeof(ShipIconForBoss));
        drag(panel.bossTeam.teamList[1].gameObject, icon);
        Assert.Null(Boss().ShipOnTeamList[1]);
        // With slot 1 now empty, c is the team's only ship: dropping it on the icon is refused,
        // the slot keeps it, and a FloatTip shows the reason.
        drag(panel.bossTeam.teamList[0].gameObject, icon);
        Assert.Same(c, Boss().ShipOnTeamList[0]);
        Assert.Equal("Keep at least one ship in the team", Object.FindObjectOfType<FloatTip>().contents);
    }

    [Fact]
    public void KillRewardShowsTheKillTip()
    {
        Open();
        // Kill reward: two bytes, then id 2 with 5000, which the grid shows as "Gold x5000", then
        // id 1 with 800, which shows in the gold label.
        MsgDispatcher.Dispatch(6124, Buf(b => { b.WriteByte(1); b.WriteByte(1); b.WriteUInt16(2); b.WriteInt32(5000); b.WriteUInt16(1); b.WriteInt32(800); }));
        TipsKillBossItem tip = Object.FindObjectOfType<TipsKillBossItem>();
        Assert.NotNull(tip);
        Assert.Equal("Gold x5000", tip.grid.GetComponentInChildren<CurrencyOrItemLabel>().label.text);
        Assert.Equal("800", tip.label_gold.text);
        Assert.Equal("1", tip.label_exp.text);
    }
}
