using System.Threading;
using Server;
using UnityEngine;
using Xunit;

public class StartTests
{
    // The scene as the host makes it: the root with the start scripts, and the UI root.
    public static GameManager Boot()
    {
        EngineLoop.Reset();
        GameObject ui = new GameObject("UIRoot", typeof(UIRoot));
        GameObject main = new GameObject("Main", typeof(StarController), typeof(AccountControl), typeof(NetGameObject), typeof(TimeManager));
        ui.transform.SetParent(main.transform);
        GameManager gm = main.AddComponent<GameManager>();
        gm.uiRoot = ui.GetComponent<UIRoot>();
        return gm;
    }

    const string ServerList = "/getServerList {\"list\":[{\"logicid\":7,\"logicname\":\"Harbour\",\"logicip\":\"127.0.0.1:18081\",\"status2\":1}]}";

    // Booted to the start panel with every table read, then the player and its handlers made as a log-in
    // makes them (the test feeds the replies).
    public static Player InGame()
    {
        LoginServer login = new LoginServer(ServerList, 18080);
        login.Start();
        try
        {
            Boot();
            StartPanel panel = null;
            Assert.True(RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel) != null
                && panel.loadLabel.text == "100%"));
            RunUntil(() => false, 3);
        }
        finally
        {
            login.Stop();
        }
        Player player = GameManager.GetInstance().NewPlayer();
        player.InitHandlers();
        return player;
    }

    public static bool RunUntil(System.Func<bool> done, int frames = 5000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineLoop.Step();
            Thread.Sleep(1);
        }
        return done();
    }

    // A game server stand-in playing back the script, with the client connected to it.
    public static GameServer Serve(string script, int frames = 5000)
    {
        GameServer server = new GameServer(script);
        server.Start();
        GameClientNet.NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(RunUntil(() => GameClientNet.NetManager.GetInstance().Connected, frames));
        return server;
    }

    [Fact]
    public void GameBootsToTheStartPanelWithTheServerList()
    {
        LoginServer login = new LoginServer(ServerList, 18080);
        login.Start();
        try
        {
            Boot();
            StartPanel panel = null;
            Assert.True(RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel) != null
                && panel.loadLabel.text.EndsWith("%")));
            // The start button stands in the sign-in block, which shows in place of the bar once the tables are read.
            Assert.False(panel.BtnStart.activeInHierarchy);
            Assert.True(RunUntil(() => panel.BtnStart.activeInHierarchy && panel.label_server.text == "Harbour"));
            Assert.Equal("100%", panel.loadLabel.text);
            Assert.False(panel.loadLabel.gameObject.activeInHierarchy);
            Assert.True(panel.gameObject.activeInHierarchy);
            Assert.Equal(1f, panel.loadSlider.value);
            Assert.Equal(7, AccountControl.GetInstance().currentServerId);
        }
        finally
        {
            login.Stop();
        }
    }
}
