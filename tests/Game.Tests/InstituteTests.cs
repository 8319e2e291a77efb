/*
 * Drives the research institute end to end. Open puts the game into a state the institute accepts,
 * connects the client to a scripted GameServer and shows the panel. The tests then click through
 * ProjectItem nodes and the ProjectItemDetails pane and read labels and currencies back. Each
 * Script line starts with the id the client sends and the id of a reply the server returns,
 * followed by that reply's fields. Lines sharing a first id answer one request with several
 * replies in order. The third test uses no server and drives BuildViewManager in a hand-built
 * scene.
 */
using System;
using GameClientNet;
using Server;
using UnityEngine;
using Util;
using Xunit;

public class InstituteTests : IDisposable
{
    // Gunnery (type 1, rows 101/102) opens Armour (type 2, row 201) at Lv.2; both idle; research and finish answered.
    const string Script = "42311 42312 b:2 s:101 b:0 i:0 s:201 b:0 i:0\n"
        + "42313 41012 b:2 b:2 i:800 b:4 i:50\n42313 42312 b:1 s:101 b:1 i:600\n"
        + "42317 42312 b:1 s:102 b:0 i:0";
    /// <summary>
    /// Set only by Open. The third test never starts a server, so Dispose checks for null before
    /// stopping it.
    /// </summary>
    GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        server?.Stop();
    }

    static Player P() { return GameManager.GetInstance().GetPlayer(); }

    // In game with the headquarters at Lv.2, the currencies given, connected to the script and the institute open.
    InstitutePanel Open(int gold, int oil)
    {
        StartTests.InGame();
        // Waits for the config pools to hold project 202 and building 102 before the building
        // message is dispatched and the panel is built.
        Assert.True(StartTests.RunUntil(() => InstitutePool.GetProjectInfoById(202) != null && FunctionBuildingPool.GetInfo(102) != null));
        ByteBuffer b = new ByteBuffer();
        b.WriteByte(1); b.WriteByte(1); b.WriteByte(2); b.WriteInt32(102); b.WriteInt32(0);
        // The message goes straight to MsgDispatcher, with no network involved. Wrapping the
        // written bytes in a new ByteBuffer gives a reader that starts at the first byte.
        MsgDispatcher.Dispatch(42302, new ByteBuffer(b.ToBytes()));
        // Currency 2 takes the gold argument and currency 4 the oil, as the cost rows show.
        // Currency 1 at 100 is the diamond stock the finish step spends from: 100 - 10 = 90.
        P().SetCurrentCurrencyNum(2, gold);
        P().SetCurrentCurrencyNum(4, oil);
        P().SetCurrentCurrencyNum(1, 100);
        server = new GameServer(Script);
        server.Start();
        // The server picks its own port. The client connects only after the local state is set, so
        // replies arrive into a player that already holds these currencies.
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        PanelManager.GetInstance().ShowPanel(Config.InstitutePanel);
        InstitutePanel panel = null;
        // The lambda assigns panel as it polls. The panel counts as ready once both tree nodes
        // exist and the details pane is still closed.
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.InstitutePanel) as InstitutePanel) != null
            && Nodes(panel).Length == 2 && !panel.projectItemDetails.gameObject.activeSelf));
        return panel;
    }

    static ProjectItem[] Nodes(InstitutePanel panel)
    {
        // Passing true includes nodes whose objects are inactive, so the count does not depend on
        // which nodes are currently shown.
        return panel.projectItemGroup.grid.GetComponentsInChildren<ProjectItem>(true);
    }

    static ResearchCostItem[] Costs(InstitutePanel panel)
    {
        // Without the flag only active cost rows are returned, so hidden rows are not counted.
        return panel.projectItemDetails.currencyGrid.GetComponentsInChildren<ResearchCostItem>();
    }

    [Fact]
    public void AProjectShowsItsCostStartsAndFinishesForDiamondsAsTheServerSays()
    {
        InstitutePanel panel = Open(1000, 100);
        ProjectItem gunnery = Nodes(panel)[0];
        Assert.Equal("Gunnery", gunnery.labName.text);
        UICamera.Notify(gunnery.gameObject, "OnClick", null);
        ProjectItemDetails details = panel.projectItemDetails;
        Assert.True(details.gameObject.activeSelf && details.lightButton.activeSelf);
        // Substring(8) skips the first eight characters of the label and compares only the rest.
        Assert.Equal("Next level: Cannon damage +4%", details.labNextDescribe.text.Substring(8));
        Assert.Equal(new[] { "currency_2 200 1000", "currency_4 50 100" },
            Array.ConvertAll(Costs(panel), c => c.sprCurrentcyIcon.spriteName + " " + c.labNeedValue.text + " " + c.labNowValue.text));

        // Research goes through the server. The reply lowers gold by the 200 shown in the cost row
        // (1000 → 800), and the node swaps its research button for a running border and timer.
        UICamera.Notify(details.lightButton, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => details.finishButton.activeSelf));
        Assert.Equal(800, P().GetCurrentCurrencyNum(2));
        Assert.True(gunnery.border.activeSelf && !gunnery.researchButtonObj.activeSelf);
        // The timer label starts with a zero hour field.
        Assert.StartsWith("00:", gunnery.labTime.text);

        // Finishing early opens a TimeToDimTip that prices the remaining time in diamonds;
        // clicking its label confirms.
        UICamera.Notify(details.finishButton, "OnClick", null);
        TimeToDimTip tip = TipManager.GetInstance().panelObj.GetComponentInChildren<TimeToDimTip>();
        Assert.Equal("10", tip.dimLabel.text);
        UICamera.Notify(tip.dimLabel.gameObject, "OnClick", null);
        // The node reads MAX after the finish. The 10 diamonds spent leave 90 of the 100 that Open
        // gave.
        Assert.True(StartTests.RunUntil(() => gunnery.labLevel.text == "MAX"));
        Assert.Equal(90, P().GetCurrentCurrencyNum(1));
        Assert.Equal("LV.2", details.labLevel.text);
        // Gunnery now meets Armour's parent requirement, so Armour's research button shows.
        Assert.True(Nodes(panel)[1].researchButtonObj.activeSelf);
    }

    [Fact]
    public void TooLittleOilOffersDiamondsAndAProjectBelowItsParentsLevelIsBlocked()
    {
        InstitutePanel panel = Open(1000, 10);
        ProjectItem gunnery = Nodes(panel)[0], armour = Nodes(panel)[1];
        // With 10 oil against a cost of 50, Gunnery's research button stays hidden and the oil
        // cost row is marked as not allowed.
        Assert.False(gunnery.researchButtonObj.activeSelf);
        UICamera.Notify(gunnery.gameObject, "OnClick", null);
        Assert.True(Costs(panel)[1].unAllowObj.activeSelf);
        // The research click opens a CurrencyToDimTip instead of sending a request.
        UICamera.Notify(panel.projectItemDetails.lightButton, "OnClick", null);
        Assert.NotNull(TipManager.GetInstance().panelObj.GetComponentInChildren<CurrencyToDimTip>());
        // Thirty frames with short sleeps give any stray request time to be answered. Gold staying
        // at 1000 and no border appearing show that none went out.
        for (int i = 0; i < 30; i++) { EngineLoop.Step(); System.Threading.Thread.Sleep(2); }
        Assert.Equal(1000, P().GetCurrentCurrencyNum(2));
        Assert.False(gunnery.border.activeSelf);

        // Armour needs Gunnery at Lv.2: greyed, no research, the parent row marked unmet.
        Assert.False(armour.researchButtonObj.activeSelf);
        UICamera.Notify(armour.gameObject, "OnClick", null);
        ProjectItemDetails details = panel.projectItemDetails;
        Assert.True(details.darkButton.activeSelf && !details.lightButton.activeSelf);
        Assert.Equal("Gunnery LV.2 LV.1", details.labParentPro1.text + " " + details.labNeedPro1Lv.text + " " + details.labNowPro1Lv.text);
        Assert.True(details.unallowPro1.activeSelf);
    }

    [Fact]
    public void BuildViewManagerMovesTheCameraToANewBuildingAndOpensItsMenu()
    {
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => FunctionBuildingPool.GetInfo(501) != null));
        PanelManager.GetInstance().ShowPanel(Config.PlayerPanel);
        Assert.True(StartTests.RunUntil(() => PlayerPanel.instance != null && PlayerPanel.instance.gameObject.activeInHierarchy));
        // The island scene: the camera rig, and the shipyard's view at (40, 0, 30).
        BuildingCamera camera = new GameObject("BuildingCamera", typeof(BuildingCamera)).GetComponent<BuildingCamera>();
        camera.transform.position = new Vector3(0, 50, -100);
        BuildViewManager manager = new GameObject("Island", typeof(BuildViewManager)).GetComponent<BuildViewManager>();
        BuildView view = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("BuildView"))).GetComponent<BuildView>();
        view.Type = BuildingType.SHIPHOUSE;
        view.transform.position = new Vector3(40, 0, 30);
        manager.buildViewList.Add(view);
        EngineLoop.Step();
        manager.Init();
        ByteBuffer b = new ByteBuffer();
        b.WriteByte(1); b.WriteByte(5); b.WriteByte(2); b.WriteInt32(501); b.WriteInt32(0);
        // The same hand-built building message as in Open, here for building 501, so the shipyard
        // exists when OpenNewBuilding runs.
        MsgDispatcher.Dispatch(42302, new ByteBuffer(b.ToBytes()));

        // OpenNewBuilding runs as a coroutine across frames, so the test polls for the building
        // menu with a longer bound of 200.
        manager.StartCoroutine(manager.OpenNewBuilding(BuildingType.SHIPHOUSE));
        BuildFunctionItem menu = PlayerPanel.instance.islandPanel.buildItem;
        Assert.True(StartTests.RunUntil(() => menu.gameObject.activeSelf, 200));
        // The camera starts at (0, 50, -100) and moves toward the view at (40, 0, 30). It keeps y
        // = 50, takes the view's x, and stops at z = 30 - 60 = -30.
        Assert.Equal(new Vector3(40, 50, -30), camera.transform.position);
        Assert.Equal("Shipyard  Lv.1", menu.Label_Lv.text);
        // A tip label announces the opened building.
        Assert.Contains(TipManager.GetInstance().panelObj.GetComponentsInChildren<UILabel>(), l => l.text == "Shipyard  opened");
    }
}
