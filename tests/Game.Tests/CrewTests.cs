/*
 * Drives the crew screens of a running client. Each test feeds server replies straight into
 * MsgDispatcher as hand-built byte bodies, presses buttons through UICamera.Notify, and then reads
 * labels, grids, the officer handler and the backpack handler. CrewGame boots the client, waits
 * for the login view, creates the player, registers its handlers and sends three captains. Almost
 * every test starts there, so captain ids 1 to 3 are present. Each body must write its fields in
 * the exact order and width the handler reads them, or every later field is read from the wrong
 * bytes. Panels open only once StartPanel is current, and checks wait through StartTests.RunUntil
 * because lists fill over later frames.
 */
using UnityEngine;
using Util;
using Xunit;

public class CrewTests
{
    /// <summary>
    /// Runs the writer on a scratch buffer and wraps its bytes in a new ByteBuffer, so the handler
    /// reads the fields from the first one, in the order they were written. For example,
    /// WriteUInt16(1), WriteUInt16(2001) and WriteUInt16(5) make six bytes: a count of one, then an
    /// item id and its amount.
    /// </summary>
    static ByteBuffer Body(System.Action<ByteBuffer> write)
    {
        ByteBuffer b = new ByteBuffer();
        write(b);
        return new ByteBuffer(b.ToBytes());
    }

    // One captain as 42002, 42012 and the recruit reply write it: id, table id, level, exp, star, promotion star, learn level, rank, no skills.
    internal static void Captain(ByteBuffer b, int id, short infoId, byte level)
    {
        // The widths are 4 bytes for the id, 2 for the table id, 1 for the level and 4 for the
        // exp. Five single bytes follow. The last is the skill count, written as 0 so that no
        // skill records come after it.
        b.WriteInt32(id); b.WriteInt16(infoId); b.WriteByte(level); b.WriteInt32(0);
        b.WriteByte(0); b.WriteByte(0); b.WriteByte(0); b.WriteByte(1); b.WriteByte(0);
    }

    // In game with the tables read and the server's captains: two Nelsons (301, ids 1 and 2) and a Togo (302, id 3).
    static Player CrewGame()
    {
        // Every table of this boot is read first (the pools are static: a check of one row can see the last boot's).
        StartTests.Boot();
        // A player is made only after the login view shows, so the boot has finished reading the
        // tables that the captain rows refer to.
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is StartPanel start && start.LoginObj.activeSelf));
        Player player = GameManager.GetInstance().NewPlayer();
        // The handlers are set up before the first Dispatch, so the officer handler is in place
        // when 42002 arrives and can be fetched later through GetHandler.
        player.InitHandlers();
        // The count is 3. Captain 1 is at level 2 and captain 2 at level 1, both with table id
        // 301. Captain 3 has table id 302 and is at level 1. The two 301 captains are what the
        // promotion and rank tests pick as each other's duplicate.
        MsgDispatcher.Dispatch(42002, Body(b => { b.WriteUInt16(3); Captain(b, 1, 301, 2); Captain(b, 2, 301, 1); Captain(b, 3, 302, 1); }));
        return player;
    }

    static OfficerHandler Officers(Player p) { return (OfficerHandler)p.GetHandler(HandlerType.Officer); }

    /// <summary>
    /// Shows the named panel and loops until GetPanel returns it as a T that is also the current
    /// panel. The assignment inside the lambda is how the found panel gets out of the wait. A name
    /// whose panel is not a T never meets the condition, so the assert fails.
    /// </summary>
    static T Open<T>(string name) where T : BasePanel
    {
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is StartPanel));
        PanelManager.GetInstance().ShowPanel(name);
        T panel = null;
        // Both parts of the condition matter: the panel can exist before it has become the current
        // one.
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(name) as T) != null && PanelManager.GetInstance().GetCurrentPanel() == panel));
        return panel;
    }

    /// <summary>
    /// Shows the captain's detail, presses its promote button, and waits until the promote panel is
    /// current and its captain name has been filled in. Callers then read labels that have been set
    /// rather than blank.
    /// </summary>
    static CaptainPromotePanel Promote(ManagCaptainSailorPanel manage, Officer captain)
    {
        manage.ShowDetail(captain);
        UICamera.Notify(manage.captainOperateItem.btnPromote, "OnClick", null);
        CaptainPromotePanel promote = null;
        Assert.True(StartTests.RunUntil(() => (promote = PanelManager.GetInstance().GetPanel(Config.CaptainPromotePanel) as CaptainPromotePanel) != null && PanelManager.GetInstance().GetCurrentPanel() == promote && promote.labCaptainName.text != ""));
        return promote;
    }

    [Fact]
    public void CaptainsAndSailorsFromTheServerShowAndAPromotionConsumesTheChosenDuplicateAndItsItems()
    {
        Player player = CrewGame();
        // 5402: one sailor: id, table id, upgrades, six upgrade values, level.
        MsgDispatcher.Dispatch(5402, Body(b => { b.WriteUInt16(1); b.WriteInt32(11); b.WriteUInt16(501); b.WriteByte(0); for (int i = 0; i < 6; i++) b.WriteUInt16(5); b.WriteByte(1); }));
        // 1702: five steel plates, the item the promotion also takes.
        MsgDispatcher.Dispatch(1702, Body(b => { b.WriteUInt16(1); b.WriteUInt16(2001); b.WriteUInt16(5); }));
        ManagCaptainSailorPanel manage = Open<ManagCaptainSailorPanel>(Config.ManagCaptainSailorPanel);
        // The total counts all three captains sent by CrewGame; the sailor and backpack replies
        // above do not change it.
        Assert.Equal("3", manage.captainList.labTotalCaptain.text);
        Assert.Equal("Nelson", manage.captainList.captainGrid.GetComponentsInChildren<CaptainForAcademyItem>()[0].nameLabel.text);

        CaptainPromotePanel promote = Promote(manage, Officers(player).GetOfficer(1));
        Assert.Equal("110", promote.currentDetail.labAttack.text);
        // The empty consume slot opens the duplicate picker. The first listed captain is picked,
        // and closing the picker leaves it in the slot. The count then reads 1 of 1, in green
        // because the need is met.
        UICamera.Notify(promote.prometConsumeCaptainItemList[0].gameObject, "OnClick", null);
        UICamera.Notify(promote.grid.GetComponentsInChildren<ConsumeCaptainDetailItem>()[0].gameObject, "OnClick", null);
        UICamera.Notify(promote.btnCloseAddCaptain, "OnClick", null);
        Assert.Equal("[00ff00]1/1", promote.labCaptainCount.text);
        UICamera.Notify(promote.btnPromote, "OnClick", null);
        // With the duplicate and the plates both present, the promote press leaves the
        // disabled-promotion tip hidden.
        Assert.False(promote.disPromoteTip.activeSelf);
        // The 42004 reply carries captain 1, promotion star 1, one consumed captain and that
        // captain's id, 2. Applying it raises captain 1's star and removes captain 2 from the
        // officer handler.
        MsgDispatcher.Dispatch(42004, Body(b => { b.WriteInt32(1); b.WriteByte(1); b.WriteUInt16(1); b.WriteInt32(2); }));
        Assert.Equal(1, Officers(player).GetOfficer(1).promotionStarlv);
        Assert.Null(Officers(player).GetOfficer(2));
        Assert.True(promote.currentDetail.starList[0].activeSelf);
        // The first star takes one steel plate (Data/captain.xml: promotionNeedItemNums 1$2 of item 2001); no reply sends the backpack.
        Assert.Equal(4, ((BackpackController)player.GetHandler(HandlerType.Backpack)).GetData(2001).num);
        // The 5 plates minus the 1 taken leave 4. They are shown against the 2 the next star
        // needs, in green because 4 covers 2.
        Assert.Equal("[00ff00]4/2", promote.labItemCount.text);

        // Back on the manage panel, the sailor tab lists the one sailor from 5402 (table id 501).
        PanelManager.GetInstance().ShowPreviousWindow();
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() == manage));
        UICamera.Notify(manage.tabSailor, "OnClick", null);
        Assert.Equal("1", manage.manageSailorsGroup.labCount.text);
        Assert.Equal("Gunner", manage.manageSailorsGroup.grid.GetComponentsInChildren<ShiphouseSailorItem>()[0].labName.text);
    }

    [Fact]
    public void ACabinsPostsOpenAtTheCaptainLevelsTheTableNames()
    {
        // InGame returns the player. Level 10 is the level the cabin's posts are checked against.
        StartTests.InGame().level = 10;
        WarshipCabin seamen = new WarshipCabin { cabinType = SailorType.SEAMAN };
        // Three empty seaman posts are added, each with state 0, so the returned list holds each
        // post's open state for the player's level.
        for (int i = 0; i < 3; i++) { seamen.AddSailor(null); seamen.AddPositionState(0); }
        // Data/sailorOpenLv.xml: seaman posts 5 and 7 open by level 10, post 9 at 20.
        Assert.Equal(new byte[] { 1, 1, 0 }, seamen.GetPositionStateList());
    }

    [Fact]
    public void OpeningASkillWithoutItsItemShowsTheTipAndWithItClosesTheTip()
    {
        Player player = CrewGame();
        // 42002: Nelson (id 4) with skill 1101 not yet open; opening it takes one steel plate (Data/captain.xml).
        MsgDispatcher.Dispatch(42002, Body(b => { b.WriteUInt16(1); b.WriteInt32(4); b.WriteInt16(301); b.WriteByte(1); b.WriteInt32(0);
            // This uses the same layout as Captain, for id 4 at level 1, but the skill count is 1.
            // Skill id 1101 and its two further bytes follow the count.
            b.WriteByte(0); b.WriteByte(0); b.WriteByte(0); b.WriteByte(1); b.WriteByte(1); b.WriteInt16(1101); b.WriteByte(1); b.WriteByte(0); }));
        TipManager.GetInstance().ShowOpenSkillTip(Officers(player).GetOfficer(4), 0);
        OpenSkillTip tip = Object.FindObjectOfType<OpenSkillTip>();
        Assert.Contains("Broadside Drill", tip.labelLockSpellName.text);
        UICamera.Notify(tip.transform.Find("BtnOpen").gameObject, "OnClick", null);
        // With no 2001 in the backpack the open press shows a FloatTip, and the skill tip stays.
        Assert.Equal("Not enough items to open this skill", Object.FindObjectOfType<FloatTip>().contentLabel.text);
        // One plate arrives. The next press closes the tip, and two frames pass so its destroy
        // takes effect before the null check.
        MsgDispatcher.Dispatch(1702, Body(b => { b.WriteUInt16(1); b.WriteUInt16(2001); b.WriteUInt16(1); }));
        UICamera.Notify(tip.transform.Find("BtnOpen").gameObject, "OnClick", null);
        StartTests.RunUntil(() => false, 2);
        Assert.Null(Object.FindObjectOfType<OpenSkillTip>());
    }

    [Fact]
    public void PromotionWithoutTheDuplicatesShowsTheTipAndSendsNothing()
    {
        Player player = CrewGame();
        MsgDispatcher.Dispatch(1702, Body(b => { b.WriteUInt16(1); b.WriteUInt16(2001); b.WriteUInt16(5); }));
        ManagCaptainSailorPanel manage = Open<ManagCaptainSailorPanel>(Config.ManagCaptainSailorPanel);
        CaptainPromotePanel promote = Promote(manage, Officers(player).GetOfficer(3));
        // Captain 3 is the only 302, so no duplicate exists. The count reads 0 of 1, in red.
        Assert.Equal("[ff0000]0/1", promote.labCaptainCount.text);
        UICamera.Notify(promote.btnPromote, "OnClick", null);
        // The promote press only shows the disabled-promotion tip. The officer list still holds
        // all 3 captains at the end, so nothing was consumed.
        Assert.True(promote.disPromoteTip.activeSelf);
        // No Togo duplicate to pick: the picker lists nothing.
        UICamera.Notify(promote.prometConsumeCaptainItemList[0].gameObject, "OnClick", null);
        Assert.Empty(promote.grid.GetComponentsInChildren<ConsumeCaptainDetailItem>());
        Assert.Equal(3, Officers(player).GetOfficerList().Count);
    }

    [Fact]
    public void ExpBookRaisesTheLevelAsTheReplySaysAndACaptainAtTheTopLevelTakesNone()
    {
        Player player = CrewGame();
        MsgDispatcher.Dispatch(1702, Body(b => { b.WriteUInt16(1); b.WriteUInt16(3001); b.WriteUInt16(2); }));
        BackpackController bag = (BackpackController)player.GetHandler(HandlerType.Backpack);
        // CurData is set to the 3001 books before the panel opens, and Refresh rebuilds the grid
        // from the player's captains.
        bag.CurData = bag.GetData(3001);
        CaptainExpPanel exp = Open<CaptainExpPanel>(Config.CaptainExpPanel);
        exp.Refresh();
        CaptainExpItem item = exp.grid.GetComponentsInChildren<CaptainExpItem>()[0];
        // Pressing a captain item brings up a SellItem. The wait covers the frames it takes to
        // appear.
        UICamera.Notify(item.gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => Object.FindObjectOfType<SellItem>() != null));

        // 1714: count used, book id; 42010: captain, level, exp.
        MsgDispatcher.Dispatch(1714, Body(b => { b.WriteUInt16(1); b.WriteUInt16(3001); }));
        MsgDispatcher.Dispatch(42010, Body(b => { b.WriteInt32(1); b.WriteByte(4); b.WriteInt32(0); }));
        Assert.Equal("NelsonLv.4", item.labNameLv.text);
        Assert.Equal("x1", exp.labItemCount.text);
        Assert.True(Officers(player).upgradeLevel == false && Officers(player).GetOfficer(1).LastLv == 2);

        // Once the SellItem has been destroyed and a frame has passed, a second press on the same
        // item must not bring up a new one.
        Object.Destroy(Object.FindObjectOfType<SellItem>().gameObject);
        EngineLoop.Step();
        UICamera.Notify(item.gameObject, "OnClick", null);
        EngineLoop.Step();
        Assert.Null(Object.FindObjectOfType<SellItem>());
    }

    /// <summary>
    /// Returns the text of the FloatTip showing, or null when none exists, so RunUntil can poll it
    /// before any tip appears without throwing.
    /// </summary>
    static string Tip()
    {
        FloatTip tip = Object.FindObjectOfType<FloatTip>();
        return tip != null ? tip.contentLabel.text : null;
    }

    [Fact]
    public void TheCaptainListPagesTwelveAtATimeAndTheSailorTabShowsThePickedSailor()
    {
        Player player = CrewGame();
        // Thirteen captains at twelve a page gives "1 / 2". Page 2 then holds the single
        // thirteenth captain.
        MsgDispatcher.Dispatch(42002, Body(b => { b.WriteUInt16(13); for (int i = 1; i <= 13; i++) Captain(b, i, 301, 1); }));
        MsgDispatcher.Dispatch(5402, Body(b => { b.WriteUInt16(1); b.WriteInt32(11); b.WriteUInt16(501); b.WriteByte(0); for (int i = 0; i < 6; i++) b.WriteUInt16(5); b.WriteByte(1); }));
        ManagCaptainSailorPanel manage = Open<ManagCaptainSailorPanel>(Config.ManagCaptainSailorPanel);
        AcadeCaptainListItem list = manage.captainList;
        Assert.Equal("1 / 2", list.labPage.text);
        UICamera.Notify(list.transform.Find("BtnPageDown").gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => list.labPage.text == "2 / 2" && list.captainGrid.GetComponentsInChildren<CaptainForAcademyItem>().Length == 1));
        UICamera.Notify(list.transform.Find("BtnPageUp").gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => list.labPage.text == "1 / 2"));
        // BtnCancel hides the whole captain list object, not just one page.
        UICamera.Notify(list.transform.Find("BtnCancel").gameObject, "OnClick", null);
        Assert.False(list.gameObject.activeSelf);

        UICamera.Notify(manage.tabSailor, "OnClick", null);
        // The sailor detail shows the sailor picked in the grid, so the pick has to come before
        // the detail button is pressed.
        UICamera.Notify(manage.manageSailorsGroup.grid.GetComponentInChildren<ShiphouseSailorItem>().gameObject, "OnClick", null);
        UICamera.Notify(manage.manageSailorsGroup.transform.Find("btnSailorDetail").gameObject, "OnClick", null);
        Assert.True(manage.sailorDitailItem.gameObject.activeSelf);
        Assert.Equal("Gunner", manage.sailorDitailItem.labName.text);
    }

    [Fact]
    public void TheCaptainListShowsNoDismissalCheckBoxAfterTheSailorTabAndBack()
    {
        CrewGame();
        ManagCaptainSailorPanel manage = Open<ManagCaptainSailorPanel>(Config.ManagCaptainSailorPanel);
        // The test waits for all three items before switching tabs, so the check below runs on a
        // grid that has been built and then rebuilt.
        Assert.True(StartTests.RunUntil(() => manage.captainList.captainGrid.GetComponentsInChildren<CaptainForAcademyItem>().Length == 3));
        UICamera.Notify(manage.tabSailor, "OnClick", null);
        UICamera.Notify(manage.tabCaptain, "OnClick", null);
        Assert.All(manage.captainList.captainGrid.GetComponentsInChildren<CaptainForAcademyItem>(), c => Assert.False(c.Toggle_Check.gameObject.activeSelf));
    }

    [Fact]
    public void ExpButtonOpensThePanelOnAHeldBookAndShowsTheTipWithNone()
    {
        Player player = CrewGame();
        ManagCaptainSailorPanel manage = Open<ManagCaptainSailorPanel>(Config.ManagCaptainSailorPanel);
        manage.ShowDetail(Officers(player).GetOfficer(1));
        UICamera.Notify(manage.captainOperateItem.btnExp, "OnClick", null);
        // With no exp books held, the press shows "Not enough materials" and never creates the exp
        // panel, so GetPanel returns null.
        Assert.True(StartTests.RunUntil(() => Tip() == "Not enough materials"));
        Assert.Null(PanelManager.GetInstance().GetPanel(Config.CaptainExpPanel));

        // Two entries arrive: three of item 1001 and two 3001 books. The second press opens the
        // panel, and its count shows the two books.
        MsgDispatcher.Dispatch(1702, Body(b => { b.WriteUInt16(2); b.WriteUInt16(1001); b.WriteUInt16(3); b.WriteUInt16(3001); b.WriteUInt16(2); }));
        UICamera.Notify(manage.captainOperateItem.btnExp, "OnClick", null);
        CaptainExpPanel exp = null;
        Assert.True(StartTests.RunUntil(() => (exp = PanelManager.GetInstance().GetPanel(Config.CaptainExpPanel) as CaptainExpPanel) != null && PanelManager.GetInstance().GetCurrentPanel() == exp));
        Assert.True(StartTests.RunUntil(() => exp.labItemCount.text == "x2"));
    }

    // Captain 5, a Nelson at learn level 3 (rank 1 needs 20 captain points, a steel plate and one duplicate), on its rank-up view.
    static CaptainRankItem RankView(Player player, out ManagCaptainSailorPanel manage)
    {
        // Captain 5 is sent with table id 301, level 5, learn level 3 and rank 1. It is the only
        // captain at that learn level, so its rank step needs points, an item and a duplicate.
        MsgDispatcher.Dispatch(42012, Body(b => { b.WriteInt32(5); b.WriteInt16(301); b.WriteByte(5); b.WriteInt32(0); b.WriteByte(0); b.WriteByte(0); b.WriteByte(3); b.WriteByte(1); b.WriteByte(0); }));
        MsgDispatcher.Dispatch(1702, Body(b => { b.WriteUInt16(1); b.WriteUInt16(2001); b.WriteUInt16(5); }));
        // 100 captain points, which cover the rank step's cost of 20.
        player.SetCurrentCurrencyNum((byte)Currency.CURRENCY_TYPE.CAPTAIN_POINT, 100);
        manage = Open<ManagCaptainSailorPanel>(Config.ManagCaptainSailorPanel);
        manage.ShowDetail(Officers(player).GetOfficer(5));
        // The rank button shows the rank view inside the manage panel. One Step then lets a frame
        // pass before the view is returned.
        UICamera.Notify(manage.captainOperateItem.btnRank, "OnClick", null);
        CaptainRankItem rank = manage.captainRankItem;
        Assert.True(rank.gameObject.activeSelf);
        EngineLoop.Step();
        return rank;
    }

    [Fact]
    public void RankUpTakesThePointsTheItemAndTheChosenDuplicateAndTheRankRises()
    {
        Player player = CrewGame();
        ManagCaptainSailorPanel manage;
        CaptainRankItem rank = RankView(player, out manage);
        Assert.Equal("Ensign", rank.labRankName.text);
        // The labels show what is held against what is needed: 100 points of 20 needed, and 5
        // plates of 1 needed, both in white.
        Assert.Equal("[ffffff]100[-]/20", rank.promoteRankConsumeItemList[0].labCount.text);
        Assert.Equal("[ffffff]5[-]/1", rank.promoteRankConsumeItemList[1].labCount.text);
        // The empty captain slot opens the picker: the other Nelsons (1 and 2), not the Togo.
        UICamera.Notify(rank.promoteRankConsumeItemList[2].gameObject, "OnClick", null);
        ConsumeCaptainDetailItem[] picks = rank.consumeGrid.GetComponentsInChildren<ConsumeCaptainDetailItem>();
        Assert.Equal(2, picks.Length);
        // picks[1] is the second of the two 301 duplicates; the check below confirms it is captain
        // 2.
        UICamera.Notify(picks[1].gameObject, "OnClick", null);
        UICamera.Notify(rank.addConsumeCaptainObj.transform.Find("btnCloseAddCaptain").gameObject, "OnClick", null);
        Assert.Equal(2, ((Officer)rank.promoteRankConsumeItemList[2].GetItemValue()).id);

        // The preview is the values the level 5 captain has after the rank-up.
        string attack = rank.labAttack.text, hp = rank.labHp.text;
        UICamera.Notify(manage.captainOperateItem.btnRankUp, "OnClick", null);
        // The 20 points are taken as soon as the button is pressed, before any reply: 100 − 20 =
        // 80.
        Assert.Equal(80, player.captainPoint);
        // 42014: captain, learn level, rank, consumed count and ids.
        MsgDispatcher.Dispatch(42014, Body(b => { b.WriteInt32(5); b.WriteByte(0); b.WriteByte(2); b.WriteUInt16(1); b.WriteInt32(2); }));
        Officer officer = Officers(player).GetOfficer(5);
        Assert.Equal(2, officer.rankLv);
        Assert.Equal(0, officer.learnLv);
        Assert.Null(Officers(player).GetOfficer(2));
        Assert.Equal(4, ((BackpackController)player.GetHandler(HandlerType.Backpack)).GetData(2001).num);
        Assert.Equal("Sub-lieutenant", rank.labRankName.text);
        Assert.EndsWith("[00ff00]" + officer.attackProp + "[-]", attack);
        Assert.EndsWith("[00ff00]" + officer.hpVolumeProp + "[-]", hp);
    }

    [Fact]
    public void RankUpWithoutTheDuplicateShowsTheTipAndALearnStepTakesOnlyPoints()
    {
        Player player = CrewGame();
        ManagCaptainSailorPanel manage;
        RankView(player, out manage);
        UICamera.Notify(manage.captainOperateItem.btnRankUp, "OnClick", null);
        // With no duplicate in the slot, the press shows the tip and takes no points, so they stay
        // at 100.
        Assert.True(StartTests.RunUntil(() => Tip() == "Not enough materials"));
        Assert.Equal(100, player.captainPoint);

        // Captain 1 is at learn level 0: its step raises the learn level for 10 points, no item or duplicate.
        manage.ShowDetail(Officers(player).GetOfficer(1));
        UICamera.Notify(manage.captainOperateItem.btnRank, "OnClick", null);
        // For a learn step the item slot is hidden; captain 1 is at learn level 0.
        Assert.False(manage.captainRankItem.promoteRankConsumeItemList[1].gameObject.activeSelf);
        UICamera.Notify(manage.captainOperateItem.btnRankUp, "OnClick", null);
        // Only points go: 100 − 10 = 90. The reply below raises the learn level to 1 with zero
        // consumed captains, and the 5 plates are untouched.
        Assert.Equal(90, player.captainPoint);
        MsgDispatcher.Dispatch(42014, Body(b => { b.WriteInt32(1); b.WriteByte(1); b.WriteByte(1); b.WriteUInt16(0); }));
        Assert.Equal("+1", manage.captainRankItem.labLearnLv.text);
        Assert.Equal(5, ((BackpackController)player.GetHandler(HandlerType.Backpack)).GetData(2001).num);
    }

    [Fact]
    public void AcademyShowsTheTiersSentChargesItsCostsAndShowsWhoCame()
    {
        Player player = CrewGame();
        player.SetCurrentCurrencyNum((byte)Currency.CURRENCY_TYPE.DIAMOND, 1500);
        // 42102 costs: tier, gold, one and ten diamonds; 42104 lit tiers: tier, lit, then free diamond recruits, chance bar.
        MsgDispatcher.Dispatch(42102, Body(b => { b.WriteByte(1); b.WriteByte(3); b.WriteInt32(0); b.WriteUInt16(100); b.WriteUInt16(900); }));
        // Four tiers, 0 to 3, are sent, none of them lit, with 0 free recruits and a chance bar of
        // 10. The wait below counts the four active tier items.
        MsgDispatcher.Dispatch(42104, Body(b => { b.WriteByte(4); for (byte t = 0; t < 4; t++) { b.WriteByte(t); b.WriteByte(0); } b.WriteInt32(0); b.WriteByte(10); }));
        SchoolPanel school = Open<SchoolPanel>(Config.SchoolPanel);
        Assert.True(StartTests.RunUntil(() => school.lightenItemList.FindAll(l => l.gameObject.activeSelf).Count == 4));
        CaptainLightenItem special = school.lightenItemList[3];
        // Tier 3's ten-recruit costs 900, so 1500 − 900 = 600. Its single recruit at 100 leaves
        // 500, and the 50 refresh from 5902 below leaves 450.
        UICamera.Notify(special.buttonSpecial, "OnClick", null);
        Assert.Equal(600, player.Diamond);
        UICamera.Notify(special.recruitButton, "OnClick", null);
        Assert.Equal(500, player.Diamond);
        // 5902 captain record: refresh in, refresh price 50, pieces, prices, gold recruits, captains.
        MsgDispatcher.Dispatch(5902, Body(b => { b.WriteInt32(3600); b.WriteUInt16(50); b.WriteByte(1); b.WriteByte(3); b.WriteInt32(1000); b.WriteUInt16(50); b.WriteUInt16(450); b.WriteByte(3); b.WriteByte(1); b.WriteInt32(302); }));
        UICamera.Notify(school.captainRecordItemGroup.transform.Find("btnRefresh").gameObject, "OnClick", null);
        Assert.Equal(450, player.Diamond);
        // A tap on the record's captain shows his detail.
        UICamera.Notify(school.captainRecordItemGroup.grid.GetComponentInChildren<CaptainItem>().gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => UnityEngine.Object.FindObjectOfType<AllGoodsDetailTip>() != null));
        Assert.Equal("Togo", UnityEngine.Object.FindObjectOfType<AllGoodsDetailTip>().Label_Name.text);

        // 42108: tier, captains, sailors (id, table id, level), free diamond recruits, chance bar.
        MsgDispatcher.Dispatch(42108, Body(b => { b.WriteByte(4); b.WriteByte(1); Captain(b, 4, 302, 1); b.WriteByte(1); b.WriteInt32(12); b.WriteUInt16(502); b.WriteByte(1); b.WriteInt32(0); b.WriteByte(20); }));
        CaptainRecruitedItem came = school.recruitedCaptainGrid.GetComponentsInChildren<CaptainRecruitedItem>()[0];
        Assert.Equal("Togo", came.nameLabel.text);
        Assert.Equal(502, ((SailorData)school.recruitedSailorGrid.GetComponentsInChildren<SailorRecruitedItem>()[0].GetItemValue()).infoId);
        Assert.NotNull(Officers(player).GetOfficer(4));
        EngineLoop.Step();
        UICamera.Notify(came.gameObject, "OnClick", null);
        Assert.True(school.addCaptainTip.gameObject.activeSelf);

        // Three tiers sent: three shown.
        MsgDispatcher.Dispatch(42104, Body(b => { b.WriteByte(3); for (byte t = 0; t < 3; t++) { b.WriteByte(t); b.WriteByte(0); } b.WriteInt32(0); b.WriteByte(10); }));
        Assert.Equal(3, school.lightenItemList.FindAll(l => l.gameObject.activeSelf).Count);
    }

    [Fact]
    public void SailorFilterOpensAndItsTogglesListTheFitSailorsHigherLevelFirst()
    {
        Player player = CrewGame();
        // 5402: two gunners: id, table id, upgrades, six upgrade values, level (11 at level 3, 12 at level 1).
        MsgDispatcher.Dispatch(5402, Body(b => { b.WriteUInt16(2); foreach (int id in new[] { 11, 12 }) { b.WriteInt32(id); b.WriteUInt16(501); b.WriteByte(0); for (int i = 0; i < 6; i++) b.WriteUInt16(5); b.WriteByte((byte)(id == 11 ? 3 : 1)); } }));
        ShipHousePanel house = Open<ShipHousePanel>(Config.ShipHouse);
        house.ShowTab(ShipHousePanel.Tab.Sailor);
        AllSailorsItemGroup all = house.allSailorsItemGroup;
        // A gunner officer's post takes every gunner.
        all.SetChooseSailorPostType(SailorType.GUNNER, SailorPostType.GUNNER_OFFICER_NOR);
        UICamera.Notify(all.transform.Find("btnFilter").gameObject, "OnClick", null);
        Assert.True(all.filterObj.activeSelf);
        UICamera.Notify(all.toggleA.gameObject, "OnClick", null);
        ShiphouseSailorItem[] items = all.grid.GetComponentsInChildren<ShiphouseSailorItem>();
        Assert.Equal(new[] { 11, 12 }, System.Array.ConvertAll(items, i => ((SailorData)i.GetItemValue()).id));
        Assert.Equal("1 / 1", all.labPage.text);
    }

    [Fact]
    public void TheSailorFilterWithThePostedOffKeepsOnlyTheFreeSailors()
    {
        Player player = CrewGame();
        MsgDispatcher.Dispatch(5402, Body(b => { b.WriteUInt16(2); foreach (int id in new[] { 11, 12 }) { b.WriteInt32(id); b.WriteUInt16(501); b.WriteByte(0); for (int i = 0; i < 6; i++) b.WriteUInt16(5); b.WriteByte(1); } }));
        // 4002: Bulwark, gunner 12 in its first gunner post.
        MsgDispatcher.Dispatch(4002, Body(b => { b.WriteByte(1); FleetTests.ShipWithPosts(b, 20001, 12); b.WriteByte(0); b.WriteByte(0); }));
        ShipHousePanel house = Open<ShipHousePanel>(Config.ShipHouse);
        house.ShowTab(ShipHousePanel.Tab.Sailor);
        AllSailorsItemGroup all = house.allSailorsItemGroup;
        all.SetChooseSailorPostType(SailorType.GUNNER, SailorPostType.GUNNER_OFFICER_NOR);
        System.Func<int[]> listed = () => System.Array.ConvertAll(all.grid.GetComponentsInChildren<ShiphouseSailorItem>(), i => ((SailorData)i.GetItemValue()).id);
        Assert.Equal(2, listed().Length);
        UICamera.Notify(all.transform.Find("btnFilter").gameObject, "OnClick", null);
        UICamera.Notify(all.toggleInOffice.gameObject, "OnClick", null);
        Assert.Equal(new[] { 11 }, listed());
        UICamera.Notify(all.toggleInOffice.gameObject, "OnClick", null);
        Assert.Equal(2, listed().Length);
    }
}
