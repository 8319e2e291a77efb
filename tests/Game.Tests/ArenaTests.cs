/*
 * Tests the arena from its replies: opponents, challenges and their results, the ship slots, the
 * ranking, the rewards and the arena store. Most tests dispatch hand-built bodies straight to
 * MsgDispatcher, then drive the panels with clicks and check the labels and the ArenaController
 * state. When the bytes the client sends matter, Connect starts a loopback listener as the gateway
 * and Read takes exact frames from it. Each of those tests closes the connection and the listener
 * in finally. Connect and Read are also used by ActiveRrewardTests.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using GameClientNet;
using UnityEngine;
using Util;
using Xunit;

public class ArenaTests
{
    static ArenaController Arena()
    {
        return (ArenaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena);
    }

    /// <summary>
    /// Opponent i gets id 900 + i and rank selfRank - 10 × (i + 1). For Opponents(120, "Ann",
    /// "Bob", "Cid") that gives Ann 900 at rank 110, Bob 901 at 100 and Cid 902 at 90. The
    /// challenge test expects the report to name enemy 900, which is Ann's id.
    /// </summary>
    static ByteBuffer Opponents(int selfRank, params string[] names)
    {
        ByteBuffer b = new ByteBuffer();
        b.WriteInt32(selfRank);
        // The panel is expected to show "5/5" for challenge times, and this 5 is the value sent.
        b.WriteByte(5);
        b.WriteUInt16(0);
        b.WriteByte((byte)names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            b.WriteInt32(900 + i);
            b.WriteByte(1);
            b.WriteByte(20);
            b.WriteInt32(selfRank - 10 * (i + 1));
            b.WriteInt32(5000 + i);
            b.WriteStringByInt16(names[i]);
        }
        // Returns a fresh buffer over the written bytes for the handler to read.
        return new ByteBuffer(b.ToBytes());
    }

    [Fact]
    public void ArenaShowsRankAndOpponentsThenAChallengeEndsOnTheBalancePanel()
    {
        StartTests.InGame();
        MsgDispatcher.Dispatch(5302, Opponents(120, "Ann", "Bob", "Cid"));
        PanelManager.GetInstance().ShowPanel(Config.ArenaPanel);
        ArenaPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.ArenaPanel) as ArenaPanel) != null && panel.gameObject.activeInHierarchy, 200));
        // The rank label starts empty and fills in on a later frame.
        StartTests.RunUntil(() => panel.selfRanking.text != "", 100);
        Assert.Equal("120", panel.selfRanking.text);
        Assert.Equal("5/5", panel.labChallengeTime.text);
        Assert.Equal("Bob", panel.arenaPlayerItemGroup.arenaPlayerItemList[1].labName.text);
        // An opponent's fleet button shows the rival fleet and hides it again.
        GameObject fleet = panel.arenaPlayerItemGroup.arenaPlayerItemList[1].transform.Find("BtnShowFleet").gameObject;
        UICamera.Notify(fleet, "OnClick", null);
        Assert.True(panel.arenaEnemyFleetObj.activeSelf);
        UICamera.Notify(fleet, "OnClick", null);
        Assert.False(panel.arenaEnemyFleetObj.activeSelf);

        // A won challenge. The 15 at the end of End is what gotPvpPoint must hold.
        MsgDispatcher.Dispatch(5320, End(1));
        ArenaFightBalancePanel balance = null;
        // Waits for the balance panel to show with its fail side hidden.
        Assert.True(StartTests.RunUntil(() => (balance = PanelManager.GetInstance().GetPanel(Config.ArenaFightBalancePanel) as ArenaFightBalancePanel) != null && !balance.failObj.activeSelf, 200));
        Assert.True(balance.sucessObj.activeSelf);
        Assert.Equal(15, Arena().gotPvpPoint);
    }

    // A challenge as a person makes it, against the robot fleet the server sends (Corsair with its captain Drake,
    // Privateer): hits show their numbers and fill Corsair's rage until Drake's skill is cast (attack +50%); the
    // client reports the win it computed, the server's answer shows on the balance panel, whose exit goes back.
    [Fact]
    public void AChallengeFightsTheServersFleetCastsASkillAtFullRageAndReportsTheWin()
    {
        BattleTests.Fleet();
        // The fight needs the ship and officer tables, so the test waits up to 500 rounds for
        // ships 20005 and officer 303.
        Assert.True(StartTests.RunUntil(() => WarshipPool.GetWarshipInfo(20005) != null && OfficerPool.GetInfo(303) != null, 500));
        MsgDispatcher.Dispatch(5302, Opponents(120, "Ann"));
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        try
        {
            TcpClient c = BattleTests.Connect(server);
            ArenaPlayerItem ann = OpenArena().arenaPlayerItemGroup.arenaPlayerItemList[0];
            Assert.True(StartTests.RunUntil(() => ann.labName.text == "Ann", 100));
            Click(ann.transform.Find("BtnChallenge").gameObject);
            BattleTests.Request(c, 5309);
            // The reply to the challenge request names enemy 900 with ships 20005 and 20006.
            BattleTests.Reply(c, 5310, b => { b.WriteInt32(900); b.WriteByte(1); b.WriteByte(2); b.WriteUInt16(20005); b.WriteUInt16(20006); });
            WarShip corsair = null;
            Assert.True(StartTests.RunUntil(() => BattleController.gameState == FightStatus.Battle
                && (corsair = ShipController.Instance.GetShips(FightCamp.Enemy).Find(s => s.shipData.id == 20005)) != null, 500));
            float atk = corsair.shipData.GetFightProperty().atk;
            // The first hit shows its blood number, and by then Corsair has some rage.
            Assert.True(StartTests.RunUntil(() => corsair.bloodNumText.isVisible, 600));
            Assert.True(corsair.shipData.rageValue > 0);
            FightPanel fight = (FightPanel)PanelManager.GetInstance().GetPanel(Config.FightPanel);
            Assert.True(StartTests.RunUntil(() => fight.captainNameLabel.text == "Drake", 1000));
            Assert.Equal("Broadside Drill", fight.spellNameLabel.text);
            // Waits for the skill to change the attack, then checks it against 1.5 times the
            // attack before the skill, to one decimal place.
            Assert.True(StartTests.RunUntil(() => corsair.shipData.GetFightProperty().atk != atk, 100));
            Assert.Equal(atk * 1.5f, corsair.shipData.GetFightProperty().atk, 1);

            ByteBuffer report = BattleTests.Request(c, 5319);
            byte win;
            int enemy;
            // The client's report is the win flag, then the enemy's id.
            report.ReadByte(out win); report.ReadInt32(out enemy);
            Assert.Equal(1, win);
            Assert.Equal(900, enemy);
            // Same field layout as End(1).
            BattleTests.Reply(c, 5320, b => { b.WriteByte(1); b.WriteUInt16(20); b.WriteInt32(110); b.WriteInt32(300); b.WriteUInt16(15); });
            ArenaFightBalancePanel balance = null;
            Assert.True(StartTests.RunUntil(() => (balance = PanelManager.GetInstance().GetPanel(Config.ArenaFightBalancePanel) as ArenaFightBalancePanel) != null && balance.sucessObj.activeSelf, 200));
            Click(balance.transform.Find("BtnExit").gameObject);
            Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is ArenaPanel, 500));
        }
        finally
        {
            NetManager.GetInstance().CloseNet();
            server.Stop();
        }
    }

    // During the cooldown a challenge shows the arena's tip instead.
    [Fact]
    public void AChallengeDuringTheCooldownShowsItsTip()
    {
        StartTests.InGame();
        MsgDispatcher.Dispatch(5302, Opponents(120, "Ann"));
        // Setting 60 on the cooldown makes the next challenge refused with a tip.
        Arena().GetChallengeCdTime().currentTime = 60;
        Click(OpenArena().arenaPlayerItemGroup.arenaPlayerItemList[0].transform.Find("BtnChallenge").gameObject);
        Assert.True(StartTests.RunUntil(() => Object.FindObjectOfType<FloatTip>() != null, 100));
        Assert.Equal("The next challenge is not ready yet", Object.FindObjectOfType<FloatTip>().contentLabel.text);
    }

    // The challenge's end: win flag, diamonds, best ranking, gold, arena points.
    static ByteBuffer End(byte win)
    {
        ByteBuffer b = new ByteBuffer();
        b.WriteByte(win); b.WriteUInt16(20); b.WriteInt32(110); b.WriteInt32(300); b.WriteUInt16(15);
        return new ByteBuffer(b.ToBytes());
    }

    [Fact]
    public void ALossShowsTheFailSide()
    {
        StartTests.InGame();
        MsgDispatcher.Dispatch(5320, End(0));
        ArenaFightBalancePanel balance = null;
        // Waits for the balance panel with its success side hidden.
        Assert.True(StartTests.RunUntil(() => (balance = PanelManager.GetInstance().GetPanel(Config.ArenaFightBalancePanel) as ArenaFightBalancePanel) != null && !balance.sucessObj.activeSelf, 200));
        Assert.True(balance.failObj.activeSelf);
    }

    [Fact]
    public void DraggingAShipOntoAnEmptySlotMovesItInTheFleetSent()
    {
        Player player = StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => WarshipPool.GetWarshipInfo(10003) != null, 500));
        ByteBuffer fleet = new ByteBuffer();
        // A two-slot fleet of ships 11 and 12. After the move, the client is expected to list five
        // slots.
        fleet.WriteByte(2); fleet.WriteUInt16(11); fleet.WriteUInt16(12);
        MsgDispatcher.Dispatch(5304, new ByteBuffer(fleet.ToBytes()));
        GameObject prefab = Resources.Load("ArenaFleetItem") as GameObject;
        ArenaFleetItem from = Object.Instantiate(prefab).GetComponent<ArenaFleetItem>();
        ArenaFleetItem to = Object.Instantiate(prefab).GetComponent<ArenaFleetItem>();
        AbsWarship ship = ((WarshipController)player.GetHandler(HandlerType.WARSHIP)).NewWarShip(10003, player);
        // The dragged ship gets id 12, so it matches slot 1 of the fleet.
        ship.id = 12;
        from.SetIndex(1); from.SetItemValue(ship);
        to.SetIndex(3); to.SetItemValue(null);
        GameObject parent = new GameObject("fleet");
        from.transform.SetParent(parent.transform);
        // cloneOnDrag makes StartDragging put a copy under the same parent. That copy is the
        // parent's second child, and it finishes the drag onto the empty slot 3.
        ArenaShipItemDragDrop drag = from.gameObject.AddComponent<ArenaShipItemDragDrop>();
        drag.cloneOnDrag = true;
        drag.StartDragging();
        parent.transform.GetChild(1).GetComponent<ArenaShipItemDragDrop>().StopDragging(to.gameObject);
        // Ship 12 leaves slot 1 for slot 3 and ship 11 stays in slot 0, which gives 11, 0, 0, 12,
        // 0.
        Assert.Equal(new ushort[] { 11, 0, 0, 12, 0 }, Arena().GetSelfWarshipIdList().ToArray());
    }

    [Fact]
    public void RankingListsPlayersInRankOrderAndARowShowsItsFleet()
    {
        Player player = StartTests.InGame();
        // The arena panel is opened first because a ranking row's fleet button shows the fleet on
        // the arena panel.
        ArenaPanel arena = OpenArena();
        ByteBuffer b = new ByteBuffer();
        b.WriteUInt16(2);
        foreach (string name in new[] { "Top", "Next" })
        {
            // Each row's last int is its name length, so 3 for Top and 4 for Next.
            b.WriteByte(1); b.WriteStringByInt16(name); b.WriteByte(30); b.WriteStringByInt16("Fleet"); b.WriteInt32(9000); b.WriteInt32(name.Length);
        }
        // After the rows comes the player's own ranking, 57.
        b.WriteInt32(57);
        PanelManager.GetInstance().ShowPanel(Config.RankPanel);
        RankPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetCurrentPanel() as RankPanel) != null, 200));
        MsgDispatcher.Dispatch(5316, new ByteBuffer(b.ToBytes()));
        string names = "";
        foreach (Transform t in panel.grid.transform)
        {
            // Only active rows are counted.
            if (t.gameObject.activeSelf) names += t.GetComponent<ArenaPlayerRankItem>().labName.text + " ";
        }
        Assert.Equal("Top Next", names.Trim());
        Assert.Equal(57, player.arenaRanking);
        UICamera.Notify(panel.grid.transform.GetChild(0).Find("BtnShowFleet").gameObject, "OnClick", null);
        Assert.True(arena.arenaEnemyFleetObj.activeSelf);
    }
    static ArenaPanel OpenArena()
    {
        PanelManager.GetInstance().ShowPanel(Config.ArenaPanel);
        ArenaPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.ArenaPanel) as ArenaPanel) != null && panel.gameObject.activeInHierarchy, 200));
        // Runs one step so that the panel's first frame has passed before the test uses it.
        EngineLoop.Step();
        return panel;
    }

    // The arena opened on its store, whose list (11902) holds one good, item 301.
    static ArenaPanel OpenStore()
    {
        // The good in the list must be in the goods table first, or it could not be named.
        Assert.True(StartTests.RunUntil(() => ShopGoodsPool.GetMallGoodsInfo(301) != null, 500));
        ArenaPanel panel = OpenArena();
        Click(panel.transform.Find("BtnStore").gameObject);
        EngineLoop.Step();
        ByteBuffer list = new ByteBuffer();
        list.WriteByte(2); list.WriteStringByInt16("Arena"); list.WriteByte(12); list.WriteByte(0); list.WriteByte(1); list.WriteInt32(20);
        list.WriteByte(1); list.WriteByte(1); list.WriteInt32(301); list.WriteInt32(1);
        MsgDispatcher.Dispatch(11902, new ByteBuffer(list.ToBytes()));
        return panel;
    }

    static List<ArenaStoreItem> Goods(ArenaPanel panel)
    {
        // Lists only the store items that are shown.
        return new List<ArenaStoreItem>(panel.arenaStoreItemGroup.parent.GetComponentsInChildren<ArenaStoreItem>()).FindAll(i => i.gameObject.activeSelf);
    }

    static void Click(GameObject go)
    {
        // Calls the onClick delegate directly. If the object has no handler set, the call throws.
        UIEventListener.Get(go).onClick(go);
    }

    // Buy reply: shop 2, slot 1, result, currency 8 (arena points), points left.
    static ByteBuffer Bought(byte result, int left)
    {
        ByteBuffer b = new ByteBuffer();
        b.WriteByte(2); b.WriteByte(1); b.WriteByte(result); b.WriteByte(8); b.WriteInt32(left);
        return new ByteBuffer(b.ToBytes());
    }

    [Fact]
    public void BuyingInTheStoreLowersThePointsAndARefusedBuyKeepsThemAndTheGoods()
    {
        Player player = StartTests.InGame();
        player.pvpPoint = 100;
        ArenaPanel panel = OpenStore();
        panel.arenaStoreItemGroup.toggleItem.value = true;
        ArenaStoreItem item = Goods(panel)[0];
        Assert.Equal("Arena Exp Book", item.labName.text);
        Click(item.buyButtonObj);
        Assert.True(panel.TipsBuy.activeSelf);
        Click(panel.TipsBuy.transform.Find("BtnBuy").gameObject);

        // Result 0 is a refused buy. The points stay at 100 and the good is still listed.
        MsgDispatcher.Dispatch(11906, Bought(0, 100));
        EngineLoop.Step();
        Assert.Equal("100", panel.arenaStoreItemGroup.imgNum.text);
        Assert.Single(Goods(panel));

        // Result 1 with 40 points left sets the player's points to 40 and removes the bought good.
        MsgDispatcher.Dispatch(11906, Bought(1, 40));
        EngineLoop.Step();
        Assert.Equal(40, player.pvpPoint);
        Assert.Equal("40", panel.arenaStoreItemGroup.imgNum.text);
        Assert.Empty(Goods(panel));
    }

    [Fact]
    public void TheStoresTabsKeepOneOnAndTheItemTabListsTheItemsAgain()
    {
        StartTests.InGame();
        ArenaPanel panel = OpenStore();
        ArenaStoreItemGroup store = panel.arenaStoreItemGroup;
        // The ship tab starts selected.
        Assert.True(store.toggleShip.value && !store.toggleItem.value);
        UICamera.Notify(store.toggleItem.gameObject, "OnClick", null);
        UICamera.Notify(store.toggleShip.gameObject, "OnClick", null);
        // Clicking item and then ship leaves exactly one tab on.
        Assert.True(store.toggleShip.value && !store.toggleItem.value);
        // The list holds only an item, so the ship tab shows no goods.
        Assert.Empty(Goods(panel));
        UICamera.Notify(store.toggleItem.gameObject, "OnClick", null);
        Assert.Equal("Arena Exp Book", Assert.Single(Goods(panel)).labName.text);
    }

    // A listener stands in for the game server, to read what the client sends.
    public static TcpClient Connect(TcpListener server)
    {
        // Port 0 lets the system choose a free port, which is read back from LocalEndpoint after
        // Start.
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)((IPEndPoint)server.LocalEndpoint).Port, (int)NetType.GATEWAY_NET);
        // The accept blocks until the client's connection arrives. The test then waits until the
        // client reports itself connected.
        TcpClient c = server.AcceptTcpClient();
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected, 500));
        // With a 5-second timeout, a read for bytes that never come fails the test instead of
        // hanging.
        c.ReceiveTimeout = 5000;
        return c;
    }

    public static byte[] Read(TcpClient c, int count)
    {
        byte[] frame = new byte[count];
        // A stream read can return fewer bytes than asked for, so the loop keeps reading until
        // count bytes have filled the frame.
        for (int got = 0; got < count; ) got += c.GetStream().Read(frame, got, count - got);
        return frame;
    }

    [Fact]
    public void TheRewardListAndRankingOpenFromTheArenaAndItsStoreAsksForTheArenaShop()
    {
        StartTests.InGame();
        // Waits for the three arena reward rows to be loaded from the table.
        Assert.True(StartTests.RunUntil(() => ArenaPool.GetAllInfo().Count == 3, 500));
        ArenaPanel panel = OpenArena();
        Click(panel.transform.Find("BtnReward").gameObject);
        ArenaRewardItem[] rows = panel.rewardInfoObj.GetComponentsInChildren<ArenaRewardItem>();
        // The rank ranges come from the table as 1, 2-10 and 11-200.
        Assert.Equal(new[] { "1", "2-10", "11-200" }, System.Array.ConvertAll(rows, r => r.label_rank.text));
        Assert.Equal("500", rows[0].label_dia.text);
        Assert.Equal("X1", rows[2].label_prop.text);
        Click(panel.rewardInfoObj.transform.Find("BtnCloseReward").gameObject);
        Assert.False(panel.rewardInfoObj.activeSelf);

        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        try
        {
            TcpClient c = Connect(server);
            // The store asks for shop 2, the arena's (the guild shop is 4): length, id 11901, type.
            Click(panel.transform.Find("BtnStore").gameObject);
            Assert.Equal(new byte[] { 3, 0, 0x7d, 0x2e, (byte)ShopType.ArenaShop }, Read(c, 5));
        }
        finally
        {
            NetManager.GetInstance().CloseNet();
            server.Stop();
        }
        // Opening the ranking needs no connection, so it is tested after the listener is closed.
        Click(panel.transform.Find("BtnRanking").gameObject);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is RankPanel, 200));
    }

    [Fact]
    public void PickingAShipForAnEmptySlotSendsTheFleetWithIt()
    {
        Player player = StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => WarshipPool.GetWarshipInfo(20003) != null, 500));
        WarshipController ships = (WarshipController)player.GetHandler(HandlerType.WARSHIP);
        // The player owns ships 20001 and 20003, and the fleet holds only 20001 in slot 0.
        ships.AddWarship(20001); ships.AddWarship(20003);
        ByteBuffer fleet = new ByteBuffer();
        fleet.WriteByte(5); fleet.WriteUInt16(20001); fleet.WriteUInt16(0); fleet.WriteUInt16(0); fleet.WriteUInt16(0); fleet.WriteUInt16(0);
        MsgDispatcher.Dispatch(5304, new ByteBuffer(fleet.ToBytes()));
        ArenaPanel panel = OpenArena();
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        try
        {
            TcpClient c = Connect(server);
            Click(panel.selfFleet.arenaFleetItemList[1].gameObject);
            ShipListPanel list = null;
            // Clicking empty slot 1 opens the ship list, which offers exactly one ship.
            Assert.True(StartTests.RunUntil(() => (list = PanelManager.GetInstance().GetCurrentPanel() as ShipListPanel) != null && list.arenaShipItemGroup.grid.transform.childCount == 1, 200));
            list.arenaShipItemGroup.grid.transform.GetChild(0).SendMessage("OnClick");
            // 15 bytes is the 2-byte length, the 2-byte id, the 1-byte count and five 2-byte ship
            // ids.
            ByteBuffer sent = new ByteBuffer(Read(c, 15));
            ushort len, id, ship;
            byte count;
            sent.ReadUInt16(out len); sent.ReadUInt16(out id); sent.ReadByte(out count);
            Assert.Equal(5305, id);
            Assert.Equal(5, count);
            List<ushort> ids = new List<ushort>();
            for (int i = 0; i < count; i++) { sent.ReadUInt16(out ship); ids.Add(ship); }
            // The picked ship 20003 fills slot 1 in the fleet that is sent.
            Assert.Equal(new ushort[] { 20001, 20003, 0, 0, 0 }, ids.ToArray());
        }
        finally
        {
            NetManager.GetInstance().CloseNet();
            server.Stop();
        }
    }
}
