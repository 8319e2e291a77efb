/*
 * Tests the player check tip, adding a checked player as a friend, and the champion game: entering
 * it, buying a bonus and the opponents that follow a fight. Loaded waits until the start panel
 * reports 100%, so the tables these tests read are in. Handler fetches a player controller by
 * type. A scripted GameServer answers the requests a test sends, and Dispose closes the network
 * and any server started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameClientNet;
using Server;
using UnityEngine;
using Util;
using Xunit;

public class Social2Tests : IDisposable
{
    GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        server?.Stop();
    }

    static ByteBuffer Body(params object[] f) { return ActivityTests.Body(f); }

    static Player Loaded()
    {
        Player p = StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is StartPanel sp && sp.loadLabel.text == "100%"));
        return p;
    }

    /// <summary>
    /// Casts with as, so a handler of another type yields null instead of throwing.
    /// </summary>
    static T Handler<T>(HandlerType type) where T : class { return GameManager.GetInstance().GetPlayer().GetHandler(type) as T; }

    [Fact]
    public void ACheckedPlayersShipShowsItsCrewAndHeIsAddedAsAFriend()
    {
        Player p = Loaded();
        RankController rank = Handler<RankController>(HandlerType.Rank);
        // The tip's combat line is the sum of CombatList: 3000 + 2000 = 5000.
        rank.CheckPlayerId = 1234;
        rank.CombatList = new List<int> { 3000, 2000 };
        WarshipController wc = Handler<WarshipController>(HandlerType.WARSHIP);
        AbsWarship ship = wc.NewWarShip(10003, null);
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load("CheckPlayerTip")) as GameObject;
        CheckPlayerTip tip = go.GetComponent<CheckPlayerTip>();
        // With one ship and no medals, slot 0 shows a ship, slot 1 does not, and the medal area is
        // hidden. Clicking the filled slot opens the crew window with the ship's name, and its
        // close button hides it.
        tip.SetValue(new List<AbsWarship> { ship }, new List<MedalInfo>());
        Assert.Equal("[b]" + Config.ConfigString[25] + ":5000", tip.combat.text);
        Assert.False(tip.medalObj.activeSelf);
        Assert.True(tip.ShipList[0].shipObj.activeSelf);
        Assert.False(tip.ShipList[1].shipObj.activeSelf);
        UICamera.Notify(tip.ShipList[0].gameObject, "OnClick", null);
        Assert.True(tip.CandSWin.activeSelf);
        Assert.Equal(ship.shipName, tip.shipName.text);
        UICamera.Notify(tip.CandSWin.transform.Find("BtnClose").gameObject, "OnClick", null);
        Assert.False(tip.CandSWin.activeSelf);

        server = new GameServer("46201 46202 b:0 i:1234 t:Bob b:1 i:20 i:5000");
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        // Add friend sends a request that the server answers, after which the friend list holds
        // Bob alone.
        UICamera.Notify(tip.transform.Find("BtnAddFriend").gameObject, "OnClick", null);
        FriendController friends = Handler<FriendController>(HandlerType.Friend);
        Assert.True(StartTests.RunUntil(() => friends.GetFriendList().Count == 1));
        Assert.Equal("Bob", friends.GetFriendList()[0].name);
    }

    static ChampionGameController Champion() { return Handler<ChampionGameController>(HandlerType.ChampionGame); }

    [Fact]
    public void EnteringTheChampionGameBringsBothTeamsAndABonusBoughtShowsInTheBonusWindow()
    {
        Loaded();
        server = new GameServer("43301 43302 t:Captain b:2 i:10003 i:10000 i:10004 i:6000 t:Bob b:2 i:10003 i:8000 i:99 i:5000 b:1 b:0 b:3 i:0 i:250 b:2 i:50\n"
            + "43303 43304 b:0 i:250 b:1");
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        ChampionGameController c = Champion();
        // Entering fetches both teams from the server. The player's own team has ship 10004 at
        // 6000 hp and two fighting ships.
        c.EnterChampionGame();
        Assert.True(StartTests.RunUntil(() => c.enemyChampionGameTeam.name == "Bob"));
        Assert.Equal(6000, c.myChampionGameTeam.GetShip(10004).hp);
        Assert.Equal(2, c.myChampionGameTeam.fightShipList.Count);
        // A ship the warship table lacks is left out of the team.
        Assert.Equal(8000, c.enemyChampionGameTeam.shipList.Single().hp);

        // The bonus panel is built from its prefab and needs Init before Refresh. The attack bonus
        // adds 2.5% for 50, with 2 adds left. AddBuff sends a buy; once the reply sets lastCount
        // to 1, a Refresh shows +2.5% and 1 add left.
        AddBuffPanel panel = (UnityEngine.Object.Instantiate(Resources.Load("AddBuffPanel")) as GameObject).GetComponent<AddBuffPanel>();
        panel.Init();
        panel.Refresh();
        CanAddBuffVauleItem item = panel.canAddBuffGrid.GetComponentInChildren<CanAddBuffVauleItem>();
        Assert.Equal("Attack|2.5%|50|Adds left: 2 ", ActivityTests.Screen(item.gameObject));
        Assert.Equal("[A2CCDC]Attack[-] [00FF00]+0%[-]", panel.buffGrid.GetComponentInChildren<BuffVauleItem>().label.text);
        item.AddBuff();
        Assert.True(StartTests.RunUntil(() => c.GetBuff(0).lastCount == 1));
        panel.Refresh();
        Assert.Equal("[A2CCDC]Attack[-] [00FF00]+2.5%[-]", panel.buffGrid.GetComponentInChildren<BuffVauleItem>().label.text);
        Assert.Equal("Attack|2.5%|50|Adds left: 1 ", ActivityTests.Screen(item.gameObject));
    }

    [Fact]
    public void TheCheckTipShowsTheMedalsWornAndAnEmptyShipSlotOpensNoCrew()
    {
        Loaded();
        Handler<RankController>(HandlerType.Rank).CombatList = new List<int>();
        CheckPlayerTip tip = (UnityEngine.Object.Instantiate(Resources.Load("CheckPlayerTip")) as GameObject).GetComponent<CheckPlayerTip>();
        // The crew window is hidden first, so the later check proves that clicking an empty slot
        // did not open it.
        tip.CandSWin.SetActive(false);
        // With no combat entries the line ends in :0. One medal shows the first icon and hides the
        // second.
        tip.SetValue(new List<AbsWarship>(), new List<MedalInfo> { new MedalInfo { medalId = 1, name = "Anchor", icon = "medal_1" } });
        Assert.EndsWith(":0", tip.combat.text);
        Assert.True(tip.medalObj.activeSelf);
        Assert.True(tip.medalIconList[0].gameObject.activeSelf);
        Assert.False(tip.medalIconList[1].gameObject.activeSelf);
        UICamera.Notify(tip.ShipList[0].gameObject, "OnClick", null);
        Assert.False(tip.CandSWin.activeSelf);
    }

    [Fact]
    public void AFightEndBringsTheNextOpponentOrKeepsTheLastWhenNoneFollows()
    {
        Loaded();
        // Message 43302 sets both teams. A 43306 body carrying Cid's team replaces the enemy,
        // while a body of a single zero byte leaves Cid in place and the bonus list stays empty.
        MsgDispatcher.Dispatch(43302, Body("Captain", (byte)1, 10003, 10000, "Bob", (byte)1, 10003, 8000, (byte)0));
        MsgDispatcher.Dispatch(43306, Body((byte)1, "Cid", (byte)1, 10004, 7000));
        ChampionGameController c = Champion();
        Assert.Equal("Cid", c.enemyChampionGameTeam.name);
        Assert.Equal(7000, c.enemyChampionGameTeam.GetShip(10004).hp);
        MsgDispatcher.Dispatch(43306, Body((byte)0));
        Assert.Equal("Cid", c.enemyChampionGameTeam.name);
        Assert.Empty(c.addBuffVauleList);
    }
}
