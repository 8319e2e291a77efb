/*
 * Tests the base's buildings. The base is set up from a dispatched building list, and upgrades are
 * started either from the island's tap menu on the player panel or from a BuildFunctionItem bound
 * to a bare BuildView. The replies that start and finish an upgrade come either from a GameServer
 * script or straight from MsgDispatcher. Checks read currencies, building state and level from the
 * building controller, and tip text from TipManager and the menu's labels. Dispose closes the
 * connection and stops any server that was started.
 */
using System;
using GameClientNet;
using Server;
using UnityEngine;
using Util;
using Xunit;

public class BaseTests : IDisposable
{
    GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        server?.Stop();
    }

    static ConstructionController Buildings()
    {
        // The player's building handler; it holds buildings only after Base has dispatched the
        // building list.
        return (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
    }

    // The base as the server lists it: the headquarters (id 1) at row 102 (level 2), the shipyard (id 5) at row 501.
    static Player Base(int gold)
    {
        Player player = StartTests.InGame();
        // Waits up to a budget of 200 for the building table without asserting, because the list
        // below refers to rows such as 501.
        StartTests.RunUntil(() => FunctionBuildingPool.GetInfo(501) != null, 200);
        // Currency 2 pays the gold costs checked in the tests, and currency 3 starts at 20, which
        // the shipyard upgrade uses up.
        player.SetCurrentCurrencyNum(2, gold);
        player.SetCurrentCurrencyNum(3, 20);
        // Traced through Dispatch: a count of 2, then building 1 with state 2 and row 102, then
        // building 5 with state 2 and row 501, each followed by an int32 0.
        Dispatch(42302, 2, 1, 2, 102, 0, 5, 2, 501, 0);
        return player;
    }

    // A building's reply: its byte id, then int32 fields (the list: a count, then byte id, byte state, two int32s each).
    static void Dispatch(ushort id, params int[] fields)
    {
        ByteBuffer b = new ByteBuffer();
        for (int i = 0; i < fields.Length; i++)
        {
            // For 42302, field 0 is the count, and after it every group of four starts with two
            // bytes (indexes 1, 2, 5, 6 and so on). For any other id, only field 0 is a byte. For
            // example, fields 2,1,2,102,0 write byte 2, byte 1, byte 2, int32 102 and int32 0.
            bool isByte = id == 42302 ? i == 0 || (i - 1) % 4 < 2 : i == 0;
            if (isByte) b.WriteByte((byte)fields[i]); else b.WriteInt32(fields[i]);
        }
        MsgDispatcher.Dispatch(id, new ByteBuffer(b.ToBytes()));
    }

    static BuildFunctionItem Menu(BuildingType type)
    {
        // A bare BuildView holds the building's data, and a BuildFunctionItem from the component
        // prefab, added under the base window, is bound to it. This lets the upgrade logic run
        // without the player panel.
        BuildView view = new GameObject("BuildView", typeof(BuildView)).GetComponent<BuildView>();
        view.SetBuildingData(Buildings().GetBuilding((int)type));
        GameObject prefab = Resources.Load(Config.ComponentItemPath + "BuildFunctionItem") as GameObject;
        BuildFunctionItem menu = NGUITools.AddChild(PanelManager.GetInstance().baseWindow, prefab).GetComponent<BuildFunctionItem>();
        menu.SetItemValue(view);
        return menu;
    }

    [Fact]
    public void TheIslandShowsTheServersBuildingsAndTheHeadquartersUpgradesFromItsMenu()
    {
        Player player = Base(300);
        // Upgrading the headquarters is answered with 42304: building 1, row 102 and a 2, which
        // later shows as 00:00:02. The finish request is answered with 42306 and row 103, which is
        // level 3.
        server = new GameServer("42303 42304 b:1 i:102 i:2\n42305 42306 b:1 i:103");
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        PanelManager.GetInstance().ShowPanel(Config.PlayerPanel);
        BuildView[] views = null;
        Assert.True(StartTests.RunUntil(() => PlayerPanel.instance != null
            && (views = PlayerPanel.instance.islandPanel.GetComponentsInChildren<BuildView>()).Length > 0));
        IslandPanel island = PlayerPanel.instance.islandPanel;
        // The buildings appear in the order the list gave them: headquarters, then shipyard.
        Assert.Equal(new[] { "MAINBASE", "SHIPHOUSE" }, Array.ConvertAll(views, v => v.name));

        BuildFunctionItem menu = island.buildItem;
        UICamera.Notify(views[0].gameObject, "OnClick", null);
        Assert.Equal("Headquarters  Lv.2", menu.Label_Lv.text);
        UICamera.Notify(menu.Btn_LevelUp, "OnClick", null);
        // The upgrade takes all 300 gold at once, before any reply arrives.
        Assert.Equal(0, player.GetCurrentCurrencyNum(2));
        IConstruction headquarters = Buildings().GetBuilding(1);
        // The state only changes when the 42304 reply arrives.
        Assert.True(StartTests.RunUntil(() => headquarters.GetBuildingState() == BuildingState.UPLEVELING, 200));

        // Upgrading: finish and cancel show, the finish button's tip counts the time down, its end raises the level.
        UICamera.Notify(views[0].gameObject, "OnClick", null);
        // While the building is upgrading, the menu shows this sprite in place of its usual one.
        Assert.Equal("zhujiemian_an_qx", menu.Lsprite.spriteName);
        // Btn_Remove opens the finish tip with the two seconds left.
        UICamera.Notify(menu.Btn_Remove, "OnClick", null);
        Assert.Equal("00:00:02", TimeToDimTip.GetInstance().timeLabel.text);
        // Level 3 is set by the 42306 reply; the wait has a budget of 300.
        Assert.True(StartTests.RunUntil(() => headquarters.GetBuildingInfo().level == 3, 300));
        Assert.Equal("00:00:00", TimeToDimTip.GetInstance().timeLabel.text);
        UICamera.Notify(views[0].gameObject, "OnClick", null);
        Assert.Equal("Headquarters  Lv.3", menu.Label_Lv.text);
    }

    [Fact]
    public void CancellingAnUpgradeShowsTheCancelWindowAsTheMenuHides()
    {
        Base(300);
        // Building 1 is upgrading from row 102 with 30 left. This is set before the panel opens so
        // the menu shows the building as upgrading.
        Dispatch(42304, 1, 102, 30);
        PanelManager.GetInstance().ShowPanel(Config.PlayerPanel);
        BuildView view = null;
        Assert.True(StartTests.RunUntil(() => PlayerPanel.instance != null
            && (view = PlayerPanel.instance.islandPanel.GetComponentInChildren<BuildView>()) != null));
        BuildFunctionItem menu = PlayerPanel.instance.islandPanel.buildItem;
        UICamera.Notify(view.gameObject, "OnClick", null);
        Assert.False(menu.WarningWindow.activeInHierarchy);
        // During an upgrade, Btn_LevelUp cancels: the menu hides and the cancel window shows.
        UICamera.Notify(menu.Btn_LevelUp, "OnClick", null);
        Assert.False(menu.gameObject.activeSelf);
        Assert.True(menu.WarningWindow.activeInHierarchy);
    }

    [Fact]
    public void ALookAtTheHeadquartersEndsAtATapOnTheShipyard()
    {
        Base(300);
        PanelManager.GetInstance().ShowPanel(Config.PlayerPanel);
        BuildView[] views = null;
        Assert.True(StartTests.RunUntil(() => PlayerPanel.instance != null
            && (views = PlayerPanel.instance.islandPanel.GetComponentsInChildren<BuildView>()).Length > 1));
        BuildFunctionItem menu = PlayerPanel.instance.islandPanel.buildItem;
        UICamera.Notify(views[0].gameObject, "OnClick", null);
        Assert.False(menu.buildItem.gameObject.activeSelf);
        // Btn_Check opens the headquarters' detail, and tapping another building closes it and
        // ends the look.
        UICamera.Notify(menu.Btn_Check, "OnClick", null);
        Assert.True(menu.buildItem.gameObject.activeSelf);
        UICamera.Notify(views[1].gameObject, "OnClick", null);
        Assert.False(menu.buildItem.gameObject.activeSelf);
        Assert.False(PlayerPanel.instance.IsLookingBuild);
    }

    [Fact]
    public void ShipyardShowsItsLevelThenAnUpgradeStartsAndFinishesAsTheServerSays()
    {
        Player player = Base(100);
        BuildFunctionItem menu = Menu(BuildingType.SHIPHOUSE);
        // Row 501 reads as level 1.
        Assert.Equal("Shipyard  Lv.1", menu.Label_Lv.text);
        menu.LevelUpOrCancel();
        // The shipyard costs 50 of the 100 gold and all 20 of currency 3.
        Assert.Equal(50, player.GetCurrentCurrencyNum(2));
        Assert.Equal(0, player.GetCurrentCurrencyNum(3));

        // The 42304 reply starts the upgrade without a server, and 42306 with row 502 ends it at
        // level 2.
        Dispatch(42304, 5, 501, 30);
        IConstruction shipyard = Buildings().GetBuilding(5);
        Assert.Equal(BuildingState.UPLEVELING, shipyard.GetBuildingState());
        Dispatch(42306, 5, 502);
        Assert.Equal(BuildingState.OPENED, shipyard.GetBuildingState());
        Assert.Equal(2, shipyard.GetBuildingInfo().level);
    }

    [Fact]
    public void TheTopBarShowsTheDiamondsLeftAfterTheHeadquartersUpgradePaysWithThem()
    {
        Player player = Base(0);
        player.SetCurrentCurrencyNum(1, 1500);
        // The top bar is refreshed after the diamonds are set directly, so its label starts from
        // 1500.
        PlayerTitle.GetInstance().Refresh();
        Menu(BuildingType.MAINBASE).LevelUpOrCancel();
        CurrencyToDimTip tip = TipManager.GetInstance().panelObj.GetComponentInChildren<CurrencyToDimTip>();
        // With no gold, the headquarters' upgrade brings up CurrencyToDimTip. Pressing its diamond
        // label pays in currency 1, and the top bar goes from 1500 to 1200.
        UICamera.Notify(tip.dimLabel.gameObject, "OnClick", null);
        Assert.Equal("1200", PlayerTitle.GetInstance().labDiamond.text);
    }

    [Fact]
    public void UpgradeWithoutEnoughGoldOrAboveTheHeadquartersShowsATipAndPaysNothing()
    {
        Player player = Base(10);
        Menu(BuildingType.SHIPHOUSE).LevelUpOrCancel();
        Assert.NotNull(TipManager.GetInstance().panelObj.GetComponentInChildren<CurrencyToDimTip>());
        // 10 gold is short of the 50 the shipyard needs, so the tip shows and the gold stays at
        // 10.
        Assert.Equal(10, player.GetCurrentCurrencyNum(2));

        // At the headquarters' level the shipyard may not go higher: tip 20005 instead.
        Dispatch(42306, 5, 502);
        player.SetCurrentCurrencyNum(2, 1000);
        Menu(BuildingType.SHIPHOUSE).LevelUpOrCancel();
        Assert.Contains(TipManager.GetInstance().panelObj.GetComponentsInChildren<UILabel>(), l => l.text == "Upgrade the headquarters first");
        // Nothing is paid when the level rule refuses the upgrade.
        Assert.Equal(1000, player.GetCurrentCurrencyNum(2));
    }
}
