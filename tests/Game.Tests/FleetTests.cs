/*
 * Tests the fleet side of the game client against server messages that the tests build themselves.
 * The areas covered are the ship list, ship book, blueprint draws and builds, blueprint
 * development, ship souls, reform, the ship house, and factory levels and sweeps. Each test boots
 * the game, makes a player whose handlers start from the loaded tables, then dispatches
 * hand-written message bodies by id as if they came from the server. It drives panels with
 * simulated clicks and checks labels and controller state. Some tests run a scripted server
 * through StartTests.Serve, or a loopback listener of their own, to see what the client sends.
 * Dispose closes the client's network after every test, so the next test starts unconnected.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using GameClientNet;
using Util;
using Xunit;

public class FleetTests : System.IDisposable
{
    /// <summary>
    /// Set only by tests that script server replies; the others leave it null, which is why Dispose
    /// stops it through a null-conditional call.
    /// </summary>
    Server.GameServer server;

    public void Dispose()
    {
        // Runs for every test, including those that connected to a listener of their own, so no
        // connection carries over into the next test.
        NetManager.GetInstance().CloseNet();
        server?.Stop();
    }

    /// <summary>
    /// The caller writes the body through the callback, and the written bytes are wrapped in a new
    /// buffer that the handlers read as a received message body.
    /// </summary>
    static ByteBuffer Body(System.Action<ByteBuffer> write)
    {
        ByteBuffer b = new ByteBuffer();
        write(b);
        return new ByteBuffer(b.ToBytes());
    }

    // In game once the boot has read the tables, so the handlers start from them.
    static Player FleetGame()
    {
        StartTests.Boot();
        // Rows 2 and 20001 are the ship book and backpack rows these tests read, so the handlers
        // made below can start from them.
        StartTests.RunUntil(() => ShipBookPool.GetShipBookInfo(2) != null && ItemPool.GetBackPackInfo(20001) != null);
        Player player = GameManager.GetInstance().NewPlayer();
        player.InitHandlers();
        return player;
    }

    // 4002: count, then per ship: type, captain, durability, units, gunner and seaman cabins, reform, souls; then two counters.
    static void Ship(ByteBuffer b, ushort type, ushort durability)
    {
        // Only type and durability vary. Captain, units, both cabin counts, reform and soul count
        // are all zero, so the ship has no posts and no souls. ShipWithPosts writes the same
        // layout with cabins filled.
        b.WriteUInt16(type); b.WriteInt32(0); b.WriteUInt16(durability);
        b.WriteByte(0); b.WriteByte(0); b.WriteByte(0); b.WriteInt32(0); b.WriteByte(0);
    }

    [Fact]
    public void ShipListFromTheServerFillsTheFleetAndARepeatReplacesIt()
    {
        Player player = FleetGame();
        // The same list of two ships (10003 at 90 and 10004 at 40, then counters 1 and 0) is sent
        // twice. The asserts expect two ships, not four.
        for (int i = 0; i < 2; i++)
            MsgDispatcher.Dispatch(4002, Body(b => { b.WriteByte(2); Ship(b, 10003, 90); Ship(b, 10004, 40); b.WriteByte(1); b.WriteByte(0); }));

        WarshipController wc = (WarshipController)player.GetHandler(HandlerType.WARSHIP);
        // Names come back in the order the ships were sent.
        Assert.Equal(new[] { "Vanguard", "Swift" }, wc.GetWarshipList(false).ConvertAll(w => w.shipName).ToArray());
        Assert.Equal(40, wc.GetWarship(10004).GetDurability());
        // The first of the two trailing counters, 1, becomes the running count.
        Assert.Equal(1, ((ShipHouseController)player.GetHandler(HandlerType.ShipHouse)).RuningCount);
    }

    [Fact]
    public void ArtBookLightsOnlyTheEntriesTheServerNames()
    {
        Player player = FleetGame();
        ArtBookController book = (ArtBookController)player.GetHandler(HandlerType.ArtBook);

        // The reply lights only entry 1. The book still lists every table entry, and only the lit
        // one adds to the fight property.
        MsgDispatcher.Dispatch(7106, Body(b => { b.WriteByte(1); b.WriteByte(1); b.WriteUInt16(1); b.WriteUInt16(1); }));

        // Five entries come from the table, whatever the reply names.
        Assert.Equal(5, book.GetShipBookDataList().Count);
        Assert.Equal(new List<ushort> { 1 }, book.GetLightShipBookList().ConvertAll(d => d.infoId));
        Assert.Equal(10, book.GetFightProperty().atk);
    }

    [Fact]
    public void DrawingABlueprintAddsThePrizeAndShowsTheResult()
    {
        Player player = FleetGame();
        ShipFactoryController factory = (ShipFactoryController)player.GetHandler(HandlerType.ShipFactory);
        // Gives the factory its blueprint data before the draw panel opens, so the panel's detail
        // can be shown from the first entry.
        MsgDispatcher.Dispatch(11718, Body(b => { b.WriteByte(1); b.WriteByte(1); b.WriteByte(1); b.WriteUInt16(50); b.WriteUInt16(450); b.WriteByte(1); }));
        PanelManager.GetInstance().ShowPanel(Config.DrawBlueMapPanel);
        DrawBlueMapPanel panel = null;
        StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.DrawBlueMapPanel) as DrawBlueMapPanel) != null);
        // The result label below is filled on this shown detail when 11720 arrives.
        panel.ShowDrawMapDetail(factory.GetDrawBlueMapDataList()[0]);

        // A draw reply carrying one prize: item 20001 with count 2. The backpack is expected to
        // hold 2, and the blueprint's free time drops to 0.
        MsgDispatcher.Dispatch(11720, Body(b => { b.WriteByte(1); b.WriteByte(0); b.WriteByte(0); b.WriteByte(1); b.WriteUInt16(20001); b.WriteInt32(2); }));

        Assert.Equal(2, ((BackpackController)player.GetHandler(HandlerType.Backpack)).GetData(20001).num);
        Assert.Equal(0, factory.GetDrawBlueMapDataList()[0].freeTime);
        Assert.Equal("Vanguard blueprint x2", panel.labResult.text);
        // The cost label shows the 50 that the earlier 11718 body wrote.
        Assert.Equal("50", panel.labCost.text);
    }

    // Every table of this boot is read (the pools are static: a check of one row can see the last boot's).
    static bool Loaded()
    {
        // Waits for the start panel to be current with its login object showing, rather than for a
        // row of a pool.
        StartPanel start = PanelManager.GetInstance().GetCurrentPanel() as StartPanel;
        return start != null && start.LoginObj.activeSelf;
    }

    [Fact]
    public void BuildingFromEnoughBlueprintPagesAddsTheShipAndTooFewShowsTheTip()
    {
        // The factory takes its blueprints from the table as its handler starts, so the player comes after the table.
        StartTests.Boot();
        // RunUntil returns false on timeout, so a boot that never finishes fails here instead of
        // in a later assert.
        Assert.True(StartTests.RunUntil(Loaded));
        Player player = GameManager.GetInstance().NewPlayer();
        player.InitHandlers();
        // 1702: five steel plates, the pages both blueprints of Data/warshipConvert.xml take (3 for star 0, 10 for star 1),
        // and 25 carrier pages.
        MsgDispatcher.Dispatch(1702, Body(b => { b.WriteUInt16(2); b.WriteUInt16(2001); b.WriteUInt16(5); b.WriteUInt16(2002); b.WriteUInt16(25); }));
        PanelManager.GetInstance().ShowPanel(Config.ManagerBlueMapPanel);
        ManagerBlueMapPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.ManagerBlueMapPanel) as ManagerBlueMapPanel) != null && PanelManager.GetInstance().GetCurrentPanel() == panel));

        // Star 1 needs 10 pages and 5 are held, so the label reads held over needed.
        UICamera.Notify(panel.toggle1.gameObject, "OnClick", null);
        Assert.Equal("5/10", panel.labPages.text);
        // With 5 of 10 pages, building shows a float tip instead of a build.
        UICamera.Notify(panel.btnBuild, "OnClick", null);
        // The tip appears over later frames, so the test waits for it.
        Assert.True(StartTests.RunUntil(() => UnityEngine.Object.FindObjectOfType<FloatTip>() != null));
        Assert.Equal("Not enough materials", UnityEngine.Object.FindObjectOfType<FloatTip>().contentLabel.text);

        // Star 0 needs 3, and 5 are held, so this blueprint is buildable.
        UICamera.Notify(panel.toggle0.gameObject, "OnClick", null);
        Assert.Equal("5/3", panel.labPages.text);
        // Picking toggle0 clears toggle1: only one blueprint tab stays selected.
        Assert.False(panel.toggle1.value);
        // 11714 the blueprint built, then 4002 the fleet with the new ship.
        MsgDispatcher.Dispatch(11714, Body(b => b.WriteUInt16(1)));
        // The fleet list then carries the built ship, 20002, with the layout Ship writes.
        MsgDispatcher.Dispatch(4002, Body(b => { b.WriteByte(1); Ship(b, 20002, 100); b.WriteByte(0); b.WriteByte(0); }));
        Assert.Equal("Raider", ((WarshipController)player.GetHandler(HandlerType.WARSHIP)).GetWarship(20002).shipName);

        // The carrier tab lists the pages of Data/cvPageConvert.xml: 25 held, 10 an exchange.
        UICamera.Notify(panel.toggle5.gameObject, "OnClick", null);
        // The exchange reads the 25 carrier pages sent in 1702.
        AircraftCarrierExchange exchange = panel.AircraftCarrier;
        Assert.Equal("Carrier page", exchange.aircraftCarrierToggleGrid.GetComponentInChildren<AircraftCarrierToggleItem>().nameLabel.text);
        // The ratio label shows 10 pages for 1, and the max is 25 / 10 = 2 whole exchanges, with 5
        // pages left over.
        Assert.Equal("10:1|2", exchange.aircraftCarrierItemProLabel.text + "|" + exchange.labMax.text);
        // The adds stop at the max of 2, so the third add holds at 2 and the sub leaves 1.
        foreach (string button in new[] { "BtnAdd", "BtnAdd", "BtnAdd", "BtnSub" })
            UICamera.Notify(exchange.transform.Find(button).gameObject, "OnClick", null);
        Assert.Equal("1", exchange.numLabel.text);
        UICamera.Notify(exchange.transform.Find("BtnMax").gameObject, "OnClick", null);
        // Max sets the count to 2, and the get label shows 2 items.
        Assert.Equal("2|2", exchange.numLabel.text + "|" + exchange.getCountLabel.text);
        // The exchange asks for two exchanges' pages (11723: item id, pages).
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        // This listener is a local variable that hides the server field, so the finally stops it
        // and Dispose finds the field still null.
        try
        {
            TcpClient c = ArenaTests.Connect(server);
            UICamera.Notify(exchange.transform.Find("BtnExchange").gameObject, "OnClick", null);
            // 10 bytes is one full request: length (2) + id (2) + item (2) + pages (4).
            ByteBuffer sent = new ByteBuffer(ArenaTests.Read(c, 10));
            ushort len, id; short item; int pages;
            sent.ReadUInt16(out len); sent.ReadUInt16(out id); sent.ReadInt16(out item); sent.ReadInt32(out pages);
            // 20 pages are two exchanges at 10 pages each, of item 2002.
            Assert.Equal("11723 2002 20", id + " " + item + " " + pages);
        }
        finally
        {
            // Closes the client's connection before stopping the listener it connected to.
            NetManager.GetInstance().CloseNet();
            server.Stop();
        }
    }

    // A blueprint developed (11604: a second left) counts down; at zero the client asks to finish it (11605), and the
    // developed blueprint's build (11607) brings its ship into the fleet.
    [Fact]
    public void ABlueprintDevelopsCountsDownFinishesAndBuildsItsShip()
    {
        Player player = LoadedGame();
        // 42302: the shipyard (id 5) open at row 501, level 1, the level the blueprint (Data/blueprint.xml) needs.
        MsgDispatcher.Dispatch(42302, Body(b => { b.WriteByte(1); b.WriteByte(5); b.WriteByte(2); b.WriteInt32(501); b.WriteInt32(0); }));
        // Each script line names a request id, the reply id and the reply fields. The b:, s: and
        // i: fields line up with the WriteByte, WriteUInt16 and WriteInt32 calls of Body. 11607 is
        // answered twice: first by 11608, then by a fleet list whose fields match Ship's layout
        // for ship 20002 at durability 100.
        server = StartTests.Serve("11603 11604 s:20002 i:1\n11605 11606 s:20002\n11607 11608 s:20002\n"
            + "11607 4002 b:1 s:20002 i:0 s:100 b:0 b:0 b:0 i:0 b:0 b:0 b:0", 500);
        // Open returns only once the panel is both loaded and current.
        ShipBluePrintsPanel panel = Open<ShipBluePrintsPanel>(Config.ShipBluePrints);
        // The Raider is a 1-star ship: its tab lists it.
        ShipBlueShipTypeItem[] tabs = null;
        // The type tabs are built over frames, so the test waits until a second tab exists before
        // selecting it.
        Assert.True(StartTests.RunUntil(() => (tabs = panel.typeGrid.GetComponentsInChildren<ShipBlueShipTypeItem>()).Length > 1, 100));
        tabs[1].SelectType();
        ShipIconItem item = null;
        Assert.True(StartTests.RunUntil(() => (item = panel.shipGrid.GetComponentInChildren<ShipIconItem>()) != null, 100));
        UICamera.Notify(item.Btn_Dev, "OnClick", null);
        // The 11604 reply leaves one second, so the time label and the finish button show while it
        // counts down.
        Assert.True(StartTests.RunUntil(() => item.labTime.gameObject.activeSelf && item.Btn_Finish.activeSelf, 500));
        // Once the second runs out, the developed state shows.
        Assert.True(StartTests.RunUntil(() => item.State_Dev.activeSelf, 500));
        // Clicking the developed state and then confirming in buyWindow leads to the build
        // request, which the script answers.
        UICamera.Notify(item.State_Dev, "OnClick", null);
        UICamera.Notify(panel.buyWindow.transform.Find("BtnSure").gameObject, "OnClick", null);
        WarshipController ships = (WarshipController)player.GetHandler(HandlerType.WARSHIP);
        // Both the icon's state and the fleet must update, and the fleet update comes from the
        // scripted 4002.
        Assert.True(StartTests.RunUntil(() => item.State_Have.activeSelf && ships.GetWarship(20002) != null, 500));
        Assert.Equal("Raider", ships.GetWarship(20002).shipName);
    }

    [Fact]
    public void SoulTabShowsEachSoulAtTheServersLevelAgainstItsStarsCap()
    {
        StartTests.Boot();
        Assert.True(StartTests.RunUntil(Loaded));
        Player player = GameManager.GetInstance().NewPlayer();
        player.InitHandlers();
        // 41008: the warship soul (16) open; 4002: Bulwark with its soul 1 at level 1.
        MsgDispatcher.Dispatch(41008, Body(b => { b.WriteByte(1); b.WriteByte(16); b.WriteByte(1); }));
        // The ship layout is the one Ship writes, except that the soul count is 1, followed by one
        // soul entry of 1 and 1. The last two bytes are the list's counters.
        MsgDispatcher.Dispatch(4002, Body(b =>
        {
            b.WriteByte(1); b.WriteUInt16(20001); b.WriteInt32(0); b.WriteUInt16(100);
            b.WriteByte(0); b.WriteByte(0); b.WriteByte(0); b.WriteInt32(0); b.WriteByte(1); b.WriteByte(1); b.WriteByte(1);
            b.WriteByte(0); b.WriteByte(0);
        }));
        ((ShipHouseController)player.GetHandler(HandlerType.ShipHouse)).curSelectShip = ((WarshipController)player.GetHandler(HandlerType.WARSHIP)).GetWarship(20001);
        // This panel is opened by its name string, not by a Config constant, and it shows
        // curSelectShip.
        PanelManager.GetInstance().ShowPanel("WarshipReformPanel");
        WarshipReformPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel("WarshipReformPanel") as WarshipReformPanel) != null && PanelManager.GetInstance().GetCurrentPanel() == panel));

        // The soul tab shows because 41008 opened function 16.
        Assert.True(panel.toggleShipSoul.gameObject.activeSelf);
        UICamera.Notify(panel.toggleShipSoul.gameObject, "OnClick", null);
        // The label shows the soul's level cap that the ship's stars allow.
        Assert.Equal("Lv5", panel.warShipSoulPanel.labMaxLevel.text);
        Assert.Equal("Hull soul Lv1/5 HP+200", panel.warShipSoulPanel.soulLabels[0].text);
    }

    [Fact]
    public void ReformAndPromoteWithTheirDiamondsTakeTheReformTheReplyNamesAndWithoutThemSendNothing()
    {
        StartTests.Boot();
        Assert.True(StartTests.RunUntil(Loaded));
        Player player = GameManager.GetInstance().NewPlayer();
        player.InitHandlers();
        MsgDispatcher.Dispatch(4002, Body(b => { b.WriteByte(1); Ship(b, 20003, 100); b.WriteByte(0); b.WriteByte(0); }));
        // 41012: one currency, diamonds (1), 150: the step to reform 1 takes 100.
        MsgDispatcher.Dispatch(41012, Body(b => { b.WriteByte(1); b.WriteByte(1); b.WriteInt32(150); }));
        ((ShipHouseController)player.GetHandler(HandlerType.ShipHouse)).curSelectShip = ((WarshipController)player.GetHandler(HandlerType.WARSHIP)).GetWarship(20003);
        PanelManager.GetInstance().ShowPanel("WarshipReformPanel");
        WarshipReformPanel panel = null;
        // Also waits for the next-attack label to read 50, so the panel has filled from the ship
        // before any click.
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel("WarshipReformPanel") as WarshipReformPanel) != null && PanelManager.GetInstance().GetCurrentPanel() == panel && panel.labNextAtk.text == "50"));

        // The reform is charged on the client at once: 150 - 100 = 50 diamonds left.
        UICamera.Notify(panel.buttonReform, "OnClick", null);
        Assert.Equal(50, player.GetCurrentCurrencyNum(1));
        // 42208: ship, new reform id, points.
        MsgDispatcher.Dispatch(42208, Body(b => { b.WriteUInt16(20003); b.WriteInt32(1); b.WriteInt32(0); }));
        Assert.Equal("Lv1", panel.labCurLv.text);
        Assert.Equal("120", panel.labNextAtk.text);

        // The next step is a promotion and takes 200 diamonds: with 50 nothing is charged, with 250 it is.
        Assert.True(panel.buttonPromote.activeSelf);
        // The promotion costs 200 and only 50 diamonds are held, so nothing is charged.
        UICamera.Notify(panel.buttonPromote, "OnClick", null);
        Assert.Equal(50, player.GetCurrentCurrencyNum(1));
        // Raises the held diamonds to 250, enough for the promotion.
        MsgDispatcher.Dispatch(41012, Body(b => { b.WriteByte(1); b.WriteByte(1); b.WriteInt32(250); }));
        // The promotion is charged on the client: 250 - 200 = 50 left.
        UICamera.Notify(panel.buttonPromote, "OnClick", null);
        Assert.Equal(50, player.GetCurrentCurrencyNum(1));
        MsgDispatcher.Dispatch(42208, Body(b => { b.WriteUInt16(20003); b.WriteInt32(2); b.WriteInt32(0); }));
        Assert.Equal("Lv2", panel.labCurLv.text);
    }

    // A ship with three open gunner and three open seaman posts, no sailor on them but the gunner, if one is named, on
    // the first.
    internal static void ShipWithPosts(ByteBuffer b, ushort type, int gunner = 0)
    {
        // Same layout as Ship up to the units byte: type, captain 0, durability 100, units 0.
        b.WriteUInt16(type); b.WriteInt32(0); b.WriteUInt16(100); b.WriteByte(0);
        // Cabin 0 is the gunner cabin and cabin 1 the seaman cabin. Each has a count of 3, then
        // per post a byte 1 and the sailor id.
        for (int cabin = 0; cabin < 2; cabin++)
        {
            b.WriteByte(3);
            // Only the first gunner post can hold a sailor. With the default gunner of 0, every
            // post is empty.
            for (int i = 0; i < 3; i++) { b.WriteByte(1); b.WriteInt32(cabin == 0 && i == 0 ? gunner : 0); }
        }
        // Reform 0 and no souls, as in Ship.
        b.WriteInt32(0); b.WriteByte(0);
    }

    // In game once every table of the boot is read.
    static Player LoadedGame()
    {
        // Unlike FleetGame, this waits on Loaded, so every table of this boot is read, not just
        // two rows.
        StartTests.Boot();
        Assert.True(StartTests.RunUntil(Loaded));
        Player player = GameManager.GetInstance().NewPlayer();
        player.InitHandlers();
        return player;
    }

    static T Open<T>(string name) where T : BasePanel
    {
        PanelManager.GetInstance().ShowPanel(name);
        T panel = null;
        // Waiting on GetPanel alone could return a loaded panel that is not yet current, so both
        // are checked.
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(name) as T) != null && PanelManager.GetInstance().GetCurrentPanel() == panel));
        return panel;
    }

    [Fact]
    public void TheShipHousePicksTheSecondShipPostsASailorOnItAndChoosesTheFleetSent()
    {
        Player player = LoadedGame();
        player.level = 10;
        // 5402: sailor 11, Data/sailor.xml 501 (a piercing gunner); 4002: Bulwark and Rampart with open posts.
        MsgDispatcher.Dispatch(5402, Body(b => { b.WriteUInt16(1); b.WriteInt32(11); b.WriteUInt16(501); b.WriteByte(0); for (int i = 0; i < 6; i++) b.WriteUInt16(0); b.WriteByte(1); }));
        // Neither ship gets a gunner, so every post starts empty.
        MsgDispatcher.Dispatch(4002, Body(b => { b.WriteByte(2); ShipWithPosts(b, 20001); ShipWithPosts(b, 20003); b.WriteByte(0); b.WriteByte(0); }));
        ShipHouseController house = (ShipHouseController)player.GetHandler(HandlerType.ShipHouse);
        ShipHousePanel panel = Open<ShipHousePanel>(Config.ShipHouse);

        ShipHouseShipItem[] ships = null;
        Assert.True(StartTests.RunUntil(() => (ships = panel.shipListItem.grid.GetComponentsInChildren<ShipHouseShipItem>()).Length == 2));
        ShipHouseShipItem second = ships[1];
        UICamera.Notify(second.gameObject, "OnClick", null);
        // Checks reference equality: the controller's selection is the same object the clicked
        // item holds.
        Assert.Same(second.GetItemValue(), house.curSelectShip);
        Assert.True(second.selectObj.activeSelf);

        UICamera.Notify(panel.tabSailor, "OnClick", null);
        Assert.False(panel.captainItem.gameObject.activeSelf);
        // The piercing gunner post (1) lists the sailor; posting sends 5409, and its reply 5410 puts him there.
        UICamera.Notify(panel.inPositionSailorItemGroup.gunnerPostItemList[1].gameObject, "OnClick", null);
        // Sailor 11 is the only sailor sent, so he is the first one listed.
        ShiphouseSailorItem sailor = panel.allSailorsItemGroup.grid.GetComponentsInChildren<ShiphouseSailorItem>()[0];
        UICamera.Notify(sailor.buttonShangRen, "OnClick", null);
        MsgDispatcher.Dispatch(5410, Body(b => { b.WriteUInt16((ushort)house.curSelectShip.id); b.WriteByte(1); b.WriteByte(1); b.WriteInt32(0); b.WriteInt32(11); }));
        Assert.Equal("Gunner", panel.inPositionSailorItemGroup.gunnerPostItemList[1].labName.text);

        UICamera.Notify(panel.tabTeam, "OnClick", null);
        // Index 1 is the second button, and it picks the team with id 2.
        UICamera.Notify(panel.shipTeam.TeamBtn[1].gameObject, "OnClick", null);
        Assert.Equal(2, house.WarShipTeam.TeamId);
    }

    // A fleet list sent again (4002) makes new ships: fleet 1's slots and the picked ship follow them.
    [Fact]
    public void AfterTheFleetListComesAgainTheShipHouseKeepsFleetOneOutOfTheFreeShipsAndShowsThePickedShipsReform()
    {
        Player player = LoadedGame();
        // Kept as a lambda so the same list can be sent twice, once before the panel opens and
        // once after.
        System.Action sendFleet = () => MsgDispatcher.Dispatch(4002, Body(b => { b.WriteByte(2); Ship(b, 20001, 100); Ship(b, 20003, 100); b.WriteByte(0); b.WriteByte(0); }));
        sendFleet();
        // Names both ships, 20001 and 20003, for fleet 1.
        MsgDispatcher.Dispatch(42210, Body(b => { b.WriteByte(1); b.WriteByte(2); b.WriteUInt16(20001); b.WriteUInt16(20003); }));
        ShipHouseController house = (ShipHouseController)player.GetHandler(HandlerType.ShipHouse);
        ShipHousePanel panel = Open<ShipHousePanel>(Config.ShipHouse);
        // The second list arrives while the panel is open, with new ship objects for the same ids.
        sendFleet();

        UICamera.Notify(panel.tabTeam, "OnClick", null);
        // Both ships belong to fleet 1, so the free list on the team tab stays empty after the
        // list is rebuilt.
        Assert.Empty(panel.shipListItem.grid.GetComponentsInChildren<ShipHouseShipItem>());
        // 42208: the picked ship (20001) reformed to 1.
        MsgDispatcher.Dispatch(42208, Body(b => { b.WriteUInt16(20001); b.WriteInt32(1); b.WriteInt32(0); }));
        // The reform reaches curSelectShip, so the selection follows the rebuilt ship objects.
        Assert.Equal(1, house.curSelectShip.warshipReformInfo.level);
    }

    [Fact]
    public void TheShipBookListsOnOpeningALitShipShowsItsDetailAndAnUnlitOneWhereToGetIt()
    {
        LoadedGame();
        MsgDispatcher.Dispatch(7106, Body(b => { b.WriteByte(1); b.WriteByte(1); b.WriteUInt16(1); b.WriteUInt16(1); }));
        ShipBookPanel panel = Open<ShipBookPanel>(Config.ShipBookPanel);
        ShipBookItem[] items = null;
        // Five entries at four a page leaves four on the first page.
        Assert.True(StartTests.RunUntil(() => (items = panel.grid.GetComponentsInChildren<ShipBookItem>()).Length == 4));

        UICamera.Notify(items[0].gameObject, "OnClick", null);
        Assert.True(panel.shipBookDetailObj.activeSelf);
        Assert.Equal("Vanguard", panel.shipBookDetailItem.labShipName.text);
        UICamera.Notify(items[1].gameObject, "OnClick", null);
        Assert.Equal("Blueprint draws in the ship factory", panel.getWayLabel.text);

        // Five entries, four a page: the second page holds the fifth; the return goes back to the start panel.
        UICamera.Notify(panel.transform.Find("BtnPageDown").gameObject, "OnClick", null);
        // The page change rebuilds the grid over frames, hence the waits.
        Assert.True(StartTests.RunUntil(() => panel.grid.GetComponentsInChildren<ShipBookItem>().Length == 1));
        UICamera.Notify(panel.transform.Find("BtnPageUp").gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => panel.grid.GetComponentsInChildren<ShipBookItem>().Length == 4));
        UICamera.Notify(panel.transform.Find("BtnReturn").gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is StartPanel));
    }

    [Fact]
    public void TheFactoryShowsAnOpenLevelsDetailAndOpensTheDrawPanel()
    {
        LoadedGame();
        // The panel is open before 11702 arrives, so the reply updates it in place.
        BattleShipFactoryPanel panel = Open<BattleShipFactoryPanel>(Config.BattleShipFactoryPanel);
        // 11702: level 1 (Data/warshipFactory.xml), three fights left, open.
        MsgDispatcher.Dispatch(11702, Body(b => { b.WriteByte(1); b.WriteByte(1); b.WriteByte(3); b.WriteByte(1); }));

        // Clicking the first level fills the description and the reward grid from the factory
        // table.
        UICamera.Notify(panel.factoryDataList[0].gameObject, "OnClick", null);
        Assert.Equal("Raiders guard the slipway.", panel.labDescribe.text);
        Assert.Equal("Steel plate", panel.propItemGrid.GetComponentInChildren<FactoryPropItem>().labName.text);
        UICamera.Notify(panel.transform.Find("BtnDrawPrint").gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is DrawBlueMapPanel));
    }

    // A level picked, fought and won: back on the factory its sweep is offered (hidden before a level is picked
    // and before the win) and lists the server's results.
    [Fact]
    public void AWonFactoryLevelOffersItsSweepBackOnTheFactory()
    {
        BattleTests.Fleet();
        // The key is the player's id followed by a fixed suffix. Deleting it means no value saved
        // by an earlier run affects this one.
        UnityEngine.PlayerPrefs.DeleteKey(GameManager.GetInstance().GetPlayer().id + "BattleShipFactory1");
        // 11704 answers the fight start, and 11706 the fight with its result and rewards. 11722
        // answers the sweep with no fights left and two results, each a single reward of item 2001
        // x2.
        server = StartTests.Serve("11703 11704 b:1\n11705 11706 b:1 b:2 b:1 b:3 s:2001 i:2\n"
            + "11721 11722 b:0 b:2 b:1 b:3 s:2001 i:2 b:1 b:3 s:2001 i:2", 500);
        BattleShipFactoryPanel panel = Open<BattleShipFactoryPanel>(Config.BattleShipFactoryPanel);
        MsgDispatcher.Dispatch(11702, Body(b => { b.WriteByte(1); b.WriteByte(1); b.WriteByte(3); b.WriteByte(1); }));
        // Before any level is picked, the sweep button is hidden.
        Assert.False(panel.Btn_SaoDang.activeInHierarchy);
        UICamera.Notify(panel.factoryDataList[0].gameObject, "OnClick", null);
        Assert.False(panel.Btn_SaoDang.activeInHierarchy);

        UICamera.Notify(panel.fightDetialObj.transform.Find("BtnFight").gameObject, "OnClick", null);
        FactoryFightBalancePanel balance = null;
        // The battle takes longer, so this waits up to 5000 instead of the default.
        Assert.True(StartTests.RunUntil(() => (balance = PanelManager.GetInstance().GetCurrentPanel() as FactoryFightBalancePanel) != null && balance.labResult.text != "", 5000));
        Assert.Equal("Victory", balance.labResult.text);
        UICamera.Notify(balance.transform.Find("BtnExit").gameObject, "OnClick", null);
        // Waits until the factory is current again and its first level's count label has refreshed
        // to config string 968 plus a coloured x2.
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetCurrentPanel() as BattleShipFactoryPanel) != null
            && panel.factoryDataList[0].labCount.text == Config.ConfigString[968] + "[00ff00]x2", 500));
        UICamera.Notify(panel.factoryDataList[0].gameObject, "OnClick", null);
        Assert.True(panel.Btn_SaoDang.activeInHierarchy);
        UICamera.Notify(panel.Btn_SaoDang, "OnClick", null);
        // One item for each of the two results in the 11722 reply.
        Assert.True(StartTests.RunUntil(() => panel.SweepGrid.GetComponentsInChildren<FactorySweepItem>().Length == 2, 500));
    }

    [Fact]
    public void SweepResultsShowOneASecondAndTheWindowClosesOnlyAfterTheLast()
    {
        LoadedGame();
        BattleShipFactoryPanel panel = Open<BattleShipFactoryPanel>(Config.BattleShipFactoryPanel);
        // 11722: no fights left, two sweeps, each one steel plate (item 3, id 2001) x2.
        MsgDispatcher.Dispatch(11722, Body(b =>
        {
            b.WriteByte(0); b.WriteByte(2);
            for (int i = 0; i < 2; i++) { b.WriteByte(1); b.WriteByte(3); b.WriteUInt16(2001); b.WriteInt32(2); }
        }));
        // Read right after the dispatch: only the first result is shown yet.
        FactorySweepItem[] shown = panel.SweepGrid.GetComponentsInChildren<FactorySweepItem>();
        Assert.Equal("Steel plate x2", shown[0].labRewards.text);
        // The second result is held back for about a second.
        Assert.Single(shown);

        // A tap while results are still coming leaves the window open.
        UICamera.Notify(panel.Windows_SaoDang, "OnClick", null);
        Assert.True(panel.Windows_SaoDang.activeSelf);
        Assert.True(StartTests.RunUntil(() => panel.SweepGrid.GetComponentsInChildren<FactorySweepItem>().Length == 2));
        // A second after the last result the window closes on a tap.
        Assert.True(StartTests.RunUntil(() => { UICamera.Notify(panel.Windows_SaoDang, "OnClick", null); return !panel.Windows_SaoDang.activeSelf; }));
    }
}
