/*
 * Exercises the guild, chat, military rank, medal and cross-nation union panels the way the game
 * drives them. Open logs a fixed player into the game, waits for the start panel to finish loading
 * its tables, then shows the panel under test. Most tests build server replies by hand with Body,
 * push them through MsgDispatcher, click widgets with UICamera.Notify and read the labels back.
 * Tests that need a real round trip first start a scripted server with StartTests.Serve and poll
 * frames with StartTests.RunUntil. The server field is the only state shared between a test and
 * Dispose.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using GameClientNet;
using Server;
using UnityEngine;
using Util;
using Xunit;

public class SocialTests : IDisposable
{
    /// <summary>
    /// Set only by tests that need scripted replies and null in the rest, which is why Dispose
    /// stops it with ?. rather than a plain call.
    /// </summary>
    GameServer server;

    /// <summary>
    /// xUnit disposes the class instance after every test, so each test ends with the client
    /// network closed and any scripted server stopped.
    /// </summary>
    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        server?.Stop();
    }

    /// <summary>
    /// Reuses ActivityTests' body builder so every packet here is laid out the same way; the
    /// explicit casts at each call site fix the type each field is passed as.
    /// </summary>
    static ByteBuffer Body(params object[] f) { return ActivityTests.Body(f); }

    static T Open<T>(string name) where T : BasePanel
    {
        // InGame gives a logged-in player; the id 1001, name Captain and level 10 set next are the
        // values the hand-built bodies below refer to, such as the second member in GuildInfo and
        // the founding level check.
        Player p = StartTests.InGame();
        p.id = 1001;
        p.name = "Captain";
        p.level = 10;
        // The tables are read once the start panel's loading shows 100%.
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is StartPanel sp && sp.loadLabel.text == "100%"));
        PanelManager.GetInstance().ShowPanel(name);
        T panel = null;
        // Waits until the named panel exists and is also the current one, so no test reads the
        // widgets of a panel that is still opening; the assignment inside the lambda hands the
        // panel out.
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(name) as T) != null && PanelManager.GetInstance().GetCurrentPanel() == panel));
        return panel;
    }

    /// <summary>
    /// The tests call this handler's HandleApply and ApplyJoin directly to check the true or false
    /// they return, besides what the panel shows.
    /// </summary>
    static GuildController Guild() { return (GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild); }

    // Own guild: Ann presides, the player (1001) holds position myPos.
    static ByteBuffer GuildInfo(byte myPos)
    {
        // Layout as the tests use it: a leading 1 for having a guild (a lone 0 is sent for none),
        // guild id 7, name, a byte, notice, member count 2, then each member as id, name, a short,
        // a byte, an int and a position byte. Ann's 3 shows as President; myPos 2 gives Vice
        // President and 0 gives Member.
        return Body((byte)1, 7, "Sea Wolves", (byte)3, "Welcome", (short)2,
            501, "Ann", (short)30, (byte)1, 9000, (byte)3, 1001, "Captain", (short)10, (byte)1, 3000, myPos);
    }

    static ByteBuffer Applicants()
    {
        // Count 2, then Dan (601) and Eve (602), each as id, name, a short, a byte and an int; 601
        // and 602 are the ids that the approval and refusal replies name.
        return Body((short)2, 601, "Dan", (short)12, (byte)1, 2500, 602, "Eve", (short)9, (byte)1, 1800);
    }

    static string Members(GuildPanel panel)
    {
        // Reads the member rows in grid order as name:position pairs joined by commas, so a single
        // string checks both the order and the titles.
        return string.Join(",", panel.memberGrid.GetComponentsInChildren<GuildMemberItem>().Select(m => m.labName.text + ":" + m.labPosition.text));
    }

    static string FloatTip()
    {
        // Gives the text of the first FloatTip under the tip manager, or null when none is up, so
        // a test can compare the message that a refused action puts on screen.
        FloatTip tip = TipManager.GetInstance().panelObj.GetComponentInChildren<FloatTip>();
        return tip == null ? null : ActivityTests.Screen(tip.gameObject);
    }

    [Fact]
    public void GuildPanelShowsTheMembersAndAnAcceptedApplicantJoins()
    {
        GuildPanel panel = Open<GuildPanel>("GuildPanel");
        MsgDispatcher.Dispatch(46008, GuildInfo(2));
        Assert.Equal("Sea Wolves", panel.labName.text);
        Assert.Equal("Ann", panel.labPresident.text);
        Assert.Equal("Vice President", panel.labPosition.text);
        Assert.Equal("Ann:President,Captain:Vice President", Members(panel));

        // The click sends the request; the 46010 body then plays the server's answer.
        UICamera.Notify(panel.btnApplyList, "OnClick", null);
        MsgDispatcher.Dispatch(46010, Applicants());
        // The applicant group always holds five row items, one page; the two applicants fit on
        // page 1 of 1, with Dan first.
        Assert.Equal(5, panel.applyGroup.Apply_List.Count);
        Assert.Equal("Dan", panel.applyGroup.Apply_List[0].labName.text);
        Assert.Equal("1/1", panel.applyGroup.PageNum.text);

        UICamera.Notify(panel.applyGroup.Apply_List[0].btnAgree, "OnClick", null);
        // Success 0, applicant 601, answer 1 (accept): Dan is appended as Member, the count label
        // goes from 2 to 3, Eve moves up to the first row and the second row is hidden.
        MsgDispatcher.Dispatch(46014, Body((byte)0, 601, (byte)1));
        Assert.Equal("Ann:President,Captain:Vice President,Dan:Member", Members(panel));
        Assert.Equal("3", panel.labNumber.text);
        Assert.Equal("Eve", panel.applyGroup.Apply_List[0].labName.text);
        Assert.False(panel.applyGroup.Apply_List[1].gameObject.activeSelf);
    }

    [Fact]
    public void SixApplicantsPageFiveAtATimeAndThePageButtonsStopAtTheEnds()
    {
        GuildPanel panel = Open<GuildPanel>("GuildPanel");
        MsgDispatcher.Dispatch(46008, GuildInfo(2));
        UICamera.Notify(panel.btnApplyList, "OnClick", null);
        // Six applicants with five per page make two pages: Hal is fifth on page 1 and Ivy is
        // alone on page 2.
        MsgDispatcher.Dispatch(46010, Body((short)6, 601, "Dan", (short)12, (byte)1, 2500, 602, "Eve", (short)9, (byte)1, 1800,
            603, "Finn", (short)11, (byte)1, 2100, 604, "Gil", (short)14, (byte)1, 2900, 605, "Hal", (short)8, (byte)1, 1500, 606, "Ivy", (short)13, (byte)1, 2700));
        ApplyListGroup group = panel.applyGroup;
        Assert.Equal("1/2|Hal", group.PageNum.text + "|" + group.Apply_List[4].labName.text);
        GameObject next = group.transform.Find("BtnNextPage").gameObject, last = group.transform.Find("BtnLastPage").gameObject;
        // Next on page 2 stays at 2/2, and previous pressed twice from page 2 stops at 1/2, so
        // both buttons clamp at the ends.
        UICamera.Notify(next, "OnClick", null);
        Assert.Equal("2/2|Ivy", group.PageNum.text + "|" + group.Apply_List[0].labName.text);
        Assert.False(group.Apply_List[1].gameObject.activeSelf);
        UICamera.Notify(next, "OnClick", null);
        Assert.Equal("2/2", group.PageNum.text);
        UICamera.Notify(last, "OnClick", null);
        UICamera.Notify(last, "OnClick", null);
        Assert.Equal("1/2|Dan", group.PageNum.text + "|" + group.Apply_List[0].labName.text);
        // The two top corner buttons also move between the pages: right goes from 1/2 to 2/2, left
        // goes back to 1/2.
        UICamera.Notify(group.transform.Find("BtnTopRight").gameObject, "OnClick", null);
        Assert.Equal("2/2|Ivy", group.PageNum.text + "|" + group.Apply_List[0].labName.text);
        UICamera.Notify(group.transform.Find("BtnTopLeft").gameObject, "OnClick", null);
        Assert.Equal("1/2|Dan", group.PageNum.text + "|" + group.Apply_List[0].labName.text);
    }

    [Fact]
    public void APlainMemberCannotAnswerRequestsAndARefusalAddsNoMember()
    {
        GuildPanel panel = Open<GuildPanel>("GuildPanel");
        MsgDispatcher.Dispatch(46008, GuildInfo(0));
        UICamera.Notify(panel.btnApplyList, "OnClick", null);
        MsgDispatcher.Dispatch(46010, Applicants());
        // Position 0 is a plain member: HandleApply returns false and shows the officer-only tip.
        Assert.False(Guild().HandleApply(601, true));
        Assert.Equal("Only the president or a vice president can do this", FloatTip());

        // As the server answers a refusal made by an officer who can.
        MsgDispatcher.Dispatch(46014, Body((byte)0, 602, (byte)0));
        // Refusing Eve (602, answer 0) removes her from the applicants but adds nobody, so only
        // Dan is left.
        Assert.Equal("Ann:President,Captain:Member", Members(panel));
        Assert.Single(Guild().ApplyList);
        // A failed answer changes nothing.
        MsgDispatcher.Dispatch(46014, Body((byte)1, 601, (byte)1));
        Assert.Single(Guild().ApplyList);
    }

    [Fact]
    public void WithoutAGuildTheFoundingGroupChecksTheLevelAndAGuildNotFullCanBeAskedOnce()
    {
        GuildPanel panel = Open<GuildPanel>("GuildPanel");
        // A lone 0 means no guild: the founding group shows in place of the guild view and prints
        // 10, the founding level.
        MsgDispatcher.Dispatch(46008, Body((byte)0));
        Assert.True(panel.createGroup.gameObject.activeSelf);
        Assert.False(panel.guildObj.activeSelf);
        Assert.Equal("10", panel.createGroup.label_lv.text);

        // Level 9 is one below the requirement, so the click only raises the tip and no guild
        // appears.
        GameManager.GetInstance().GetPlayer().level = 9;
        UICamera.Notify(panel.btnCreate, "OnClick", null);
        Assert.Equal("Reach level 10 to found a guild", FloatTip());
        Assert.False(Guild().HasGuild());

        // Guild list: count 2, then each guild as id, name, level, members, capacity and a byte;
        // Gulls holds 5 of 20 and Krakens is full at 30 of 30.
        MsgDispatcher.Dispatch(46018, Body((short)2, 8, "Gulls", (byte)1, (short)5, (short)20, (byte)1, 9, "Krakens", (byte)4, (short)30, (short)30, (byte)0));
        GuildListItem[] guilds = panel.guildListGrid.GetComponentsInChildren<GuildListItem>();
        // The Gulls row reads name, level, 5/20 and an empty state, since nobody has asked yet.
        Assert.Equal("Gulls|Lv1|5/20|", ActivityTests.Screen(guilds[0].gameObject));
        Assert.False(guilds[1].btnApply.activeSelf);
        // Full Krakens has no apply button and ApplyJoin rejects it; Gulls is accepted.
        Assert.False(Guild().ApplyJoin(Guild().GuildList[1]));
        Assert.True(Guild().ApplyJoin(Guild().GuildList[0]));
        // Success 0 for guild 8 marks Gulls as asked, and after that a second ApplyJoin to it is
        // refused.
        MsgDispatcher.Dispatch(46012, Body((byte)0, 8));
        Assert.Equal("Asked", panel.guildListGrid.GetComponentsInChildren<GuildListItem>()[0].labState.text);
        Assert.False(Guild().ApplyJoin(Guild().GuildList[0]));
    }

    // Without a guild, a good name with the founding's gold sends 46001; the answer makes the player its president.
    [Fact]
    public void AGoodNameFoundsTheGuildWithThePlayerAsPresident()
    {
        GuildPanel panel = Open<GuildPanel>("GuildPanel");
        // The reply scripted for request 46001 names the guild Iron Fleet, matching the name typed
        // below.
        server = StartTests.Serve("46001 46002 b:0 i:10 t:Iron%20Fleet b:1");
        MsgDispatcher.Dispatch(46008, Body((byte)0));
        Player p = GameManager.GetInstance().GetPlayer();
        // 500 gold is given and the check at the end finds 0 left, so founding takes all of it.
        p.SetCurrentCurrencyNum((byte)Currency.CURRENCY_TYPE.GOLD, 500);
        panel.createGroup.InputName.value = "Iron Fleet";
        UICamera.Notify(panel.btnCreate, "OnClick", null);
        // Founding goes through the network, so frames are polled until the guild view turns on.
        Assert.True(StartTests.RunUntil(() => panel.guildObj.activeSelf));
        Assert.Equal("Iron Fleet|Captain:President", panel.labName.text + "|" + Members(panel));
        Assert.Equal(0, p.GetCurrentCurrencyNum((byte)Currency.CURRENCY_TYPE.GOLD));
    }

    static ContributionItem[] ConItems(GuildPanel panel) { return panel.conGrid.GetComponentsInChildren<ContributionItem>(); }

    [Fact]
    public void AContributionPaysItsStepAndMovesTheTechnologyOnUntilTheDaysStepsAreDone()
    {
        GuildPanel panel = Open<GuildPanel>("GuildPanel");
        Player p = GameManager.GetInstance().GetPlayer();
        // 100 diamonds: the first diamond step costs 20, which leaves 80 after the click below.
        p.SetCurrentCurrencyNum((byte)Currency.CURRENCY_TYPE.DIAMOND, 100);
        MsgDispatcher.Dispatch(46008, GuildInfo(0));
        UICamera.Notify(panel.btnContribution, "OnClick", null);
        // Diamonds not given yet, gold twice: the table has no third gold step.
        MsgDispatcher.Dispatch(46016, Body((short)101, 400, (byte)2, (byte)1, (byte)0, (byte)2, (byte)2));
        // Technology 101 stands at 400 of 1000.
        Assert.Equal("400/1000", panel.technologyGroup.labProgress.text);
        // Diamond row: cost 20, gain +50, 0 of 6 steps taken. The gold row is done for the day and
        // its button's collider is off, so it cannot be pressed.
        Assert.Equal("20|+50|0/6", ActivityTests.Screen(ConItems(panel)[0].gameObject));
        Assert.Equal("Done for today||6/6", ActivityTests.Screen(ConItems(panel)[1].gameObject));
        Assert.False(ConItems(panel)[1].Btn_Con.GetComponent<BoxCollider>().enabled);

        // The cost is taken on the click, before any reply arrives: 100 - 20 = 80.
        UICamera.Notify(ConItems(panel)[0].Btn_Con, "OnClick", null);
        Assert.Equal(80, p.GetCurrentCurrencyNum((byte)Currency.CURRENCY_TYPE.DIAMOND));
        // Success 0 for technology 101 at 450 (400 + 50): the progress updates and the diamond row
        // moves to its next step, which costs 40, at 1/6.
        MsgDispatcher.Dispatch(46004, Body((byte)0, (short)101, 450, (byte)1, (byte)1));
        Assert.Equal("450/1000", panel.technologyGroup.labProgress.text);
        Assert.Equal("40|+50|1/6", ActivityTests.Screen(ConItems(panel)[0].gameObject));
    }

    // ChatPool keeps the chat panel and controller of the last game in statics, and its channels.
    static ChatPanel OpenChat()
    {
        // The two private statics are cleared by reflection so Open builds a new chat panel and
        // controller instead of reusing ones tied to an earlier test's game; ChatPool.Clear then
        // empties the stored channels. GetField returns null if either field name stops matching,
        // and SetValue then throws.
        foreach (string f in new[] { "chatpanel", "chatcontroller" })
            typeof(ChatPool).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ChatPool.Clear();
        return Open<ChatPanel>(Config.ChatPanel);
    }

    static string Lines(ChatPanel panel)
    {
        // Joins the text of the line items with | in grid order; an empty string means the view
        // shows no line.
        return string.Join("|", panel.lineGrid.GetComponentsInChildren<ChatLineItem>().Select(l => l.label.text));
    }

    [Fact]
    public void AChatLineSentComesBackFromTheServerWithItsShieldedWordMasked()
    {
        ChatPanel panel = OpenChat();
        // Sending goes to this scripted server, and the line shown is the one its reply brings
        // back.
        server = StartTests.Serve("46101 46102 b:1 i:1001 t:Captain b:1 i:0 t: t:Ahoy%20badword%20crew");
        panel.input.value = "Ahoy badword crew";
        UICamera.Notify(panel.btnSend, "OnClick", null);
        // Send clears the input at once, before any reply.
        Assert.Equal(string.Empty, panel.input.value);
        Assert.True(StartTests.RunUntil(() => Lines(panel) != string.Empty));
        // The line uses NGUI colour tags: a channel tag, then the sender, then the text with
        // badword replaced by ***.
        Assert.Equal("[ffcc00][World][-][4acaff]Captain[-]: Ahoy *** crew", Lines(panel));
    }

    [Fact]
    public void ACommonPhrasePickedGoesWholeIntoTheInputAndTheListCloses()
    {
        ChatPanel panel = OpenChat();
        // BtnWords opens the list of common phrases.
        UICamera.Notify(panel.transform.Find("BtnWords").gameObject, "OnClick", null);
        Assert.True(panel.wordObj.activeSelf);
        WordLabelItem[] words = panel.wordGrid.GetComponentsInChildren<WordLabelItem>();
        // The second phrase shows cut to "Who wa..", but the click puts the whole phrase into the
        // input and closes the list.
        Assert.Equal("Who wa..", words[1].word.text);
        UICamera.Notify(words[1].gameObject, "OnClick", null);
        Assert.Equal("Who wants to join our guild?", panel.input.value);
        Assert.False(panel.wordObj.activeSelf);
    }

    [Fact]
    public void ALineShowsInItsOwnChannelAndInAllAndAPrivateOneSetsTheReplyTarget()
    {
        ChatPanel panel = OpenChat();
        // Channel 3 from Ann (501) with no target (0 and an empty name) shows with the Guild tag
        // in the open view. The World tab does not show it and the Guild tab does.
        MsgDispatcher.Dispatch(46102, Body((byte)3, 501, "Ann", (byte)1, 0, "", "Muster at dawn"));
        Assert.Equal("[66ff66][Guild][-][4acaff]Ann[-]: Muster at dawn", Lines(panel));
        UICamera.Notify(panel.tabWorld, "OnClick", null);
        Assert.Equal(string.Empty, Lines(panel));
        UICamera.Notify(panel.tabGuild, "OnClick", null);
        Assert.Contains("Muster at dawn", Lines(panel));

        // Channel 2 from Bob (502) to the player (1001) is private, and receiving it makes Bob the
        // reply target.
        MsgDispatcher.Dispatch(46102, Body((byte)2, 502, "Bob", (byte)1, 1001, "Captain", "psst"));
        ChatController chat = (ChatController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT);
        Assert.Equal("Bob", chat.privatePlayerName);
        UICamera.Notify(panel.tabPrivate, "OnClick", null);
        Assert.Equal("[ff66ff][Private][-][4acaff]Bob[-]: psst", Lines(panel));
        // The player's own private line names whom it went to.
        MsgDispatcher.Dispatch(46102, Body((byte)2, 1001, "Captain", (byte)1, 502, "Bob", "aye"));
        // Sent by 1001 to Bob, the line shows >Bob in place of the sender and sets the reply
        // target id to 502.
        Assert.EndsWith("[4acaff]>Bob[-]: aye", Lines(panel));
        Assert.Equal(502, chat.privatePlayerId);
    }

    [Fact]
    public void MilitaryRankShowsItsLevelAndTheNextRanksNeedsUpToTheTop()
    {
        MilitaryRankPanel panel = Open<MilitaryRankPanel>(Config.MilitaryRankPanel);
        // Rank 2, ranking 57, exploit 340 of 500 needed: rank 2 reads Lieutenant JG and the next
        // rank is Lieutenant.
        MsgDispatcher.Dispatch(46402, Body((byte)2, 57, 340, 500, (byte)5));
        Assert.Equal("Lieutenant JG", panel.labRank.text);
        Assert.Equal("Lieutenant", panel.labNextRank.text);
        Assert.Equal("340/500", panel.labExploit.text);
        Assert.Equal("57", panel.labRanking.text);

        // Rank 10 is the top: the next rank shows as - and the exploit label drops its /needed
        // part.
        MsgDispatcher.Dispatch(46402, Body((byte)10, 1, 9000, 0, (byte)5));
        Assert.Equal("Fleet Admiral", panel.labRank.text);
        Assert.Equal("-", panel.labNextRank.text);
        Assert.Equal("9000", panel.labExploit.text);
    }

    [Fact]
    public void RankOpponentsAreListedAndARowsFightButtonStartsTheRankBattle()
    {
        MilitaryRankPanel panel = Open<MilitaryRankPanel>(Config.MilitaryRankPanel);
        // The reply scripted for request 46405 is what lets the rank fight start.
        server = StartTests.Serve("46405 46406 b:0 b:1 b:1 s:20001");
        MsgDispatcher.Dispatch(46402, Body((byte)2, 57, 340, 500, (byte)5));
        // Rook is one rank up and open; Finch is protected.
        MsgDispatcher.Dispatch(46404, Body((byte)2, 56, 2001, "Rook", (byte)1, (byte)3, (byte)12, 900, 360, 30, (byte)10, "Gulls", (byte)0,
            40, 2002, "Finch", (byte)1, (byte)2, (byte)15, 1500, 520, 45, (byte)10, "", (byte)1));
        // The rows keep the order of the body: Rook first, Finch second.
        MilitaryPlayerItem[] rows = panel.enemyGrid.GetComponentsInChildren<MilitaryPlayerItem>();
        // One engine frame is run before the rows' buttons and marks are checked.
        EngineLoop.Step();
        Assert.Equal("Rook", rows[0].labName.text);
        // Rook's fight button shows; Finch's is hidden and the protected mark shows in its place.
        Assert.True(rows[0].buttonObj.activeSelf);
        Assert.False(rows[1].buttonObj.activeSelf);
        Assert.True(rows[1].protectedObj.activeSelf);

        // Spying also works on a protected opponent and fills the spy tip with its name and power;
        // the close button hides the tip again.
        UICamera.Notify(rows[1].buttonSpyOn, "OnClick", null);
        Assert.Equal("Finch|1500", panel.labSpyName.text + "|" + panel.labSpyPower.text);
        UICamera.Notify(panel.spyTipObj.transform.Find("BtnCloseSpy").gameObject, "OnClick", null);
        Assert.False(panel.spyTipObj.activeSelf);

        // Fighting Rook sends the request; once the reply is handled the battle controller is in
        // military rank mode with Rook recorded as the enemy.
        UICamera.Notify(rows[0].buttonObj, "OnClick", null);
        BattleController battle = (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
        Assert.True(StartTests.RunUntil(() => battle.battleMode == BattleMode.MilitaryRank));
        Assert.Equal("Rook", MilitaryRankController.GetInstance().GetFightMilitaryEnemyData().playerName);
    }

    static MedalItem[] MedalItems(MedalPanel panel) { return panel.medalGrid.GetComponentsInChildren<MedalItem>(); }

    [Fact]
    public void AMedalWornAddsItsStatsToTheTotalShown()
    {
        MedalPanel panel = Open<MedalPanel>(Config.MedalPanel);
        // Medal 1 (lv 1) and 2 lit; 2 worn in slot 1, slot 2 empty.
        MsgDispatcher.Dispatch(46502, Body((short)2, (ushort)1, (byte)1, (ushort)2, (byte)0, (byte)2, (byte)1, (ushort)2, (byte)2, (ushort)0));
        // Only medal 2 is worn, so the total is its Attack +150; slot 2 is open but empty.
        Assert.Equal("Attack +150", panel.labTotalProperty.text);
        Assert.True(panel.wearingItemList[1].unlockObj.activeSelf);

        // Selecting medal 1 shows its own stats, Attack +100 and HP +500.
        UICamera.Notify(MedalItems(panel)[0].gameObject, "OnClick", null);
        Assert.Equal("Attack +100\nHP +500", panel.labProperty.text);
        UICamera.Notify(panel.btnWear, "OnClick", null);
        // Success 0 puts medal 1 in slot 2. The total becomes HP +500 and Attack +250 (150 + 100),
        // slot 2 shows a medal, and the wear button hides because the selected medal is now worn.
        MsgDispatcher.Dispatch(46504, Body((byte)0, (byte)2, (ushort)1));
        Assert.Equal("HP +500\nAttack +250", panel.labTotalProperty.text);
        Assert.True(panel.wearingItemList[1].medalObj.activeSelf);
        Assert.False(panel.btnWear.activeSelf);

        // A tap on slot 1 shows the detail of medal 2, worn there.
        UICamera.Notify(panel.detailObj.transform.Find("BtnHideDetail").gameObject, "OnClick", null);
        UICamera.Notify(panel.wearingItemList[0].gameObject, "OnClick", null);
        Assert.True(panel.detailObj.activeSelf);
        // Attack +150 is medal 2's own stats, the same as the total before medal 1 was worn.
        Assert.Equal("Attack +150", panel.labProperty.text);
    }

    [Fact]
    public void AWornMedalOrNoFreeOpenSlotSendsNothing()
    {
        Open<MedalPanel>(Config.MedalPanel);
        MedalController medals = (MedalController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal);
        // Slots 1 and 2 are full, slot 3 opens only at level 30.
        MsgDispatcher.Dispatch(46502, Body((short)3, (ushort)1, (byte)1, (ushort)2, (byte)0, (ushort)3, (byte)0,
            (byte)3, (byte)1, (ushort)2, (byte)2, (ushort)1, (byte)3, (ushort)0));
        // Medal 2 is already worn in slot 1, so WearMedal refuses it.
        Assert.False(medals.WearMedal(medals.GetMedalByWearingId(2)));
        // Medal 3 is free, but the only empty slot, 3, is still locked at level 10; at level 30
        // the same call succeeds.
        Assert.False(medals.WearMedal(medals.GetMedalByWearingId(3)));
        GameManager.GetInstance().GetPlayer().level = 30;
        Assert.True(medals.WearMedal(medals.GetMedalByWearingId(3)));
        // A refused wear leaves the slots as they were.
        MsgDispatcher.Dispatch(46504, Body((byte)1, (byte)3, (ushort)3));
        // Slot 3 still holds 0, meaning no medal.
        Assert.Equal(0, medals.GetWearingMedalsList().Find(d => d.slotId == 3).wearingMedalId);
    }

    // A holder: id, name, union id, union name, duty, nation, power, hp %, npc, dead, protected.
    static object[] Holder(string id, string name, string union, byte npc)
    {
        // Fixed fields: union name S2.Iron Tide, duty 1, nation 2, power 8000, hp 10000, not dead
        // and not protected. Only id, name, union and npc vary.
        return new object[] { id, name, union, "S2.Iron Tide", (byte)1, (byte)2, 8000, 10000, npc, (byte)0, (byte)0 };
    }

    // Union "2.<guild>" with a senior island held by its member Rook and a junior one taken by NPC pirates.
    static object[] Union(string id)
    {
        // Header: id, a byte, name, a byte, 2, island exp 300 of 1000, then island count 2. The
        // two islands differ in one byte (1, then 2), shown as Senior and Junior island. Rook
        // holds the first and the NPC Pirates, with holder id 0 and no union, hold the second.
        return new object[] { id, (byte)1, "S2.Iron Tide", (byte)0, (byte)2, 300, 1000, (byte)2 }
            .Concat(new object[] { id, "S2.Iron Tide", (byte)2, (byte)1, (byte)3, 500 }).Concat(Holder("2.77", "S2.Rook", id, 0))
            .Concat(new object[] { id, "S2.Iron Tide", (byte)2, (byte)2, (byte)1, 200 }).Concat(Holder("0", "Pirates", "", 1)).ToArray();
    }

    static ByteBuffer UnionDetail(string id)
    {
        // Appends one member, Rook, then seven ints; the first of these, 3, is what the detail
        // shows as plunder tokens.
        return Body(Union(id).Concat(new object[] { (byte)1 }).Concat(Holder("2.77", "S2.Rook", id, 0))
            .Concat(new object[] { 3, 5, 600, 20, 0, 10, 3600 }).ToArray());
    }

    [Fact]
    public void TheWarMapOpensAUnionsIslandDetailWithItsOwnerHoldersAndIslandRanks()
    {
        CrossNationUnionWarPanel map = Open<CrossNationUnionWarPanel>(Config.CrossNationUnionWarPanel);
        // A list holding a single union, 2.9.
        MsgDispatcher.Dispatch(46328, Body(new object[] { (byte)1 }.Concat(Union("2.9")).ToArray()));
        CrossNationIslandItem item = map.unionGrid.GetComponentInChildren<CrossNationIslandItem>();
        // The S2. prefix is dropped on screen: S2.Iron Tide reads Iron Tide and S2.Rook reads
        // Rook.
        Assert.Equal("Iron Tide", item.labUnion.text);
        Assert.Equal(3, item.islandIconList.Count);

        UICamera.Notify(item.gameObject, "OnClick", null);
        CrossNationIslandDetailPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetCurrentPanel() as CrossNationIslandDetailPanel) != null));
        // No guild info was sent, so union 2.9 is not the player's own and the enemy side shows.
        MsgDispatcher.Dispatch(46302, UnionDetail("2.9"));
        Assert.Equal("Iron Tide", panel.labEnemyUnion.text);
        Assert.True(panel.enemyUnionObj.activeSelf);
        Assert.Equal("Senior island|Rook", panel.islandDetailItemList[0].labIslandLv.text + "|" + panel.islandDetailItemList[0].labDefender.text);
        // Rook's island is not captured and the NPC-held one is. Only two islands were sent, so
        // the third item is hidden; 300/1000 and 3 come from the union header and the first
        // trailing int.
        Assert.False(panel.islandDetailItemList[0].capturedObj.activeSelf);
        Assert.Equal("Junior island|Pirates", panel.islandDetailItemList[1].labIslandLv.text + "|" + panel.islandDetailItemList[1].labDefender.text);
        Assert.True(panel.islandDetailItemList[1].capturedObj.activeSelf);
        Assert.False(panel.islandDetailItemList[2].gameObject.activeSelf);
        Assert.Equal("300/1000", panel.labIslandExp.text);
        Assert.Equal("3", panel.labPlunderToken.text);
    }

    static GameObject Child(Component parent, string name) { return parent.transform.Find(name).gameObject; }

    [Fact]
    public void AMembersDetailOpensAndADeadOneIsPlunderedOnlyWhenItsCostIsHeld()
    {
        CrossNationIslandDetailPanel panel = Open<CrossNationIslandDetailPanel>(Config.CrossNationIslandDetailPanel);
        // Three scripted replies, one per line: 46303 for the member detail, 46305 for the plunder
        // preview and 46311 to start the plunder.
        server = StartTests.Serve("46303 46304 b:1 s:20001 i:0 b:0 b:0 b:0 i:0 b:0 i:10000\n46305 46306 i:1200 b:1 b:1 i:10\n"
            + "46311 46312 b:0 b:1 s:20003 i:0 b:0 b:0 b:0 i:0 b:0 i:5000");
        // Rook alive, Wren dead and unprotected.
        object[] wren = { "2.76", "S2.Wren", "2.9", "S2.Iron Tide", (byte)0, (byte)2, 3000, 0, (byte)0, (byte)1, (byte)0 };
        // Two members: Rook alive, and Wren with hp 0 and the dead flag set to 1.
        MsgDispatcher.Dispatch(46302, Body(Union("2.9").Concat(new object[] { (byte)2 }).Concat(Holder("2.77", "S2.Rook", "2.9", 0))
            .Concat(wren).Concat(new object[] { 3, 5, 600, 20, 0, 10, 3600 }).ToArray()));
        CrossNationUnionMemberItem[] rows = panel.enemyMemberGrid.GetComponentsInChildren<CrossNationUnionMemberItem>();
        // Only a dead member can be plundered and only a living one can be fought.
        Assert.False(rows[0].plunderButton.activeSelf);
        Assert.False(rows[1].fightButton.activeSelf);

        UICamera.Notify(rows[0].gameObject, "OnClick", null);
        // The member detail fills in once the 46303 reply arrives, showing a total power of 800.
        Assert.True(StartTests.RunUntil(() => panel.unionMemberDetail.labTotalFightPower.text == "[b]Total power:800"));
        Assert.Equal("Rook", panel.unionMemberDetail.labMemberName.text);
        // The holder's nation byte 2 picks the nation2 icon.
        Assert.EndsWith("nation2", panel.unionMemberDetail.memberNationIcon.iconPath);
        UICamera.Notify(Child(panel.unionMemberDetail, "BtnClosePlayerDetail"), "OnClick", null);
        Assert.False(panel.unionMemberDetail.gameObject.activeSelf);

        UICamera.Notify(rows[1].plunderButton, "OnClick", null);
        // The plunder view opens with the 46305 reply, whose 1200 is shown as oil.
        Assert.True(StartTests.RunUntil(() => panel.labPlunderOil.text == "1200"));
        Player p = GameManager.GetInstance().GetPlayer();
        // With 9 diamonds the plunder is refused with a tip and with 10 it goes ahead, so the cost
        // here is 10.
        p.SetCurrentCurrencyNum((byte)Currency.CURRENCY_TYPE.DIAMOND, 9);
        UICamera.Notify(Child(panel.plunderObj.transform, "BtnPlunder"), "OnClick", null);
        Assert.Equal("Not enough to pay for the plunder", FloatTip());
        p.SetCurrentCurrencyNum((byte)Currency.CURRENCY_TYPE.DIAMOND, 10);
        UICamera.Notify(Child(panel.plunderObj.transform, "BtnPlunder"), "OnClick", null);
        BattleController battle = (BattleController)p.GetHandler(HandlerType.BATTLE);
        // The 46311 reply starts the battle in plunder mode with Wren as the chosen target.
        Assert.True(StartTests.RunUntil(() => battle.battleMode == BattleMode.CrossNationUnionWar_Plunder));
        Assert.Equal("Wren", ((CrossNationUnionWarController)p.GetHandler(HandlerType.CrossNationUnionWar)).selectUnionPlayer.PlayerName);
    }

    [Fact]
    public void AMembersDetailAsksForItsFleetAndNotTheUnionEachStep()
    {
        CrossNationIslandDetailPanel panel = Open<CrossNationIslandDetailPanel>(Config.CrossNationIslandDetailPanel);
        MsgDispatcher.Dispatch(46302, UnionDetail("2.9"));
        // Port 0 lets the OS choose a free port; the test reads the raw bytes the client writes
        // and never answers them.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        try
        {
            TcpClient c = ArenaTests.Connect(listener);
            UICamera.Notify(panel.enemyMemberGrid.GetComponentInChildren<CrossNationUnionMemberItem>().gameObject, "OnClick", null);
            // The condition is never true, so this only runs frames until its 30 bound ends it,
            // letting the click's request go out; the sleep gives the bytes time to reach the
            // socket.
            StartTests.RunUntil(() => false, 30);
            System.Threading.Thread.Sleep(200);
            // One frame goes out: the holder's fleet (46303), no union detail (46301).
            byte[] sent = ArenaTests.Read(c, c.Available);
            // The first two bytes, little-endian, give the length of the rest (all bytes minus 2),
            // which proves exactly one frame was sent; the next two bytes are its id, 46303.
            Assert.Equal(new[] { sent.Length - 2, 46303 }, new[] { sent[0] | sent[1] << 8, sent[2] | sent[3] << 8 });
        }
        finally
        {
            // Done in finally so a failed assertion does not leave the client connected or the
            // port bound for the next test.
            NetManager.GetInstance().CloseNet();
            listener.Stop();
        }
    }

    [Fact]
    public void TheOwnGuildsUnionShowsItsOwnSideInsteadOfTheEnemyRoster()
    {
        CrossNationIslandDetailPanel panel = Open<CrossNationIslandDetailPanel>(Config.CrossNationIslandDetailPanel);
        // Guild info puts the player in guild 7, so union 2.7 is the player's own.
        MsgDispatcher.Dispatch(46008, GuildInfo(0));
        MsgDispatcher.Dispatch(46302, UnionDetail("2.7"));
        Assert.True(panel.selfUnionObj.activeSelf);
        Assert.False(panel.enemyUnionObj.activeSelf);
        Assert.True(panel.noMineObj.activeSelf);
        Assert.Equal("Iron Tide", panel.labSelfUnion.text);
    }
}
