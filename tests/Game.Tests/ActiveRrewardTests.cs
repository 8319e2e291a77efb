/*
 * Checks the activity-reward panel: its points total, task rows, chest claiming, and a task's go
 * button. Open brings the player into the game, switches on the champion game so that task 11 is
 * listed, shows the panel, and feeds it one 8202 reply. Each test then reads that state. Claims
 * are checked on the wire through a listener from ArenaTests, and the champion test uses a
 * scripted GameServer. Dispose closes the connection and stops the server, which only that test
 * starts.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameClientNet;
using Server;
using UnityEngine;
using Xunit;

public class ActiveRrewardTests : IDisposable
{
    GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        // server is null unless TheChampionGameTasksGoButtonEntersTheGame started one.
        server?.Stop();
    }

    private static ActiveRrewardPanel Open()
    {
        StartTests.InGame();
        ActivityTests.Loaded();
        // The champion game is switched on, so its task (11) shows.
        GameManager.GetInstance().GetPlayer().SetOpenFunctionState(FunctionShieldType.ChimpionGame, FunctionShieldState.Open);
        PanelManager.GetInstance().ShowPanel(Config.ActiveRrewardPanel);
        ActiveRrewardPanel panel = null;
        // Waits up to 50 rounds for the panel to be shown and to be the same object as the
        // singleton that the reply handlers use.
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.ActiveRrewardPanel) as ActiveRrewardPanel) != null && panel == ActiveRrewardPanel.GetInstance(), 50));
        // Three tasks (id, finished, progress, level ok), two chests (id, points needed, claimed), the total.
        MsgDispatcher.Dispatch(8202, ActivityTests.Body((ushort)3, (ushort)1, (byte)0, 1, (byte)1, (ushort)16, (byte)1, 1, (byte)1,
            (ushort)11, (byte)0, 0, (byte)1, (byte)2, (byte)1, 20, (byte)0, (byte)2, 60, (byte)0, 30));
        StartTests.RunUntil(() => false, 2);
        return panel;
    }

    static void Click(GameObject go)
    {
        UICamera.Notify(go, "OnClick", null);
    }

    [Fact]
    public void PointsAndTasksShowAndAReachedChestIsClaimedOnce()
    {
        ActiveRrewardPanel panel = Open();
        // The total of 30 from the 8202 reply is shown as is.
        Assert.Equal("30", panel.curProgressValue.text);
        string[] rows = panel.itemGrid.GetComponentsInChildren<ActiveRrewardItem>().Select(i => i.curfinishValue.text).ToArray();
        // The progress texts pair each task's progress with a target that is not in the reply,
        // such as 3 for the first row.
        Assert.Equal(new[] { "1/3", "0/1", "1/1" }, rows);
        ActiveRrewardBoxItem chest = panel.activerrewardBoxList[0];
        // Chest 1 needs 20 of the 30 points, and its uibk object is shown.
        Assert.True(chest.uibk.gameObject.activeSelf);
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        try
        {
            TcpClient c = ArenaTests.Connect(listener);
            Click(chest.gameObject);
            // After the chest is selected, the dark claim button is hidden, so the claim button
            // can be clicked.
            Assert.False(panel.disClaimButton.activeSelf);
            GameObject claim = panel.rewardTipObj.transform.Find("BtnClaim").gameObject;
            Click(claim);
            // One claim goes out: length, id 8203, chest 1.
            Assert.Equal(new byte[] { 3, 0, 0x0b, 0x20, 1 }, ArenaTests.Read(c, 5));
            // The claim reply for chest 1 marks it as claimed and brings back the dark button.
            MsgDispatcher.Dispatch(8204, ActivityTests.Body((byte)1, (byte)1));
            Assert.True(chest.isgetLabel.activeSelf);
            Assert.True(panel.disClaimButton.activeSelf);
            // The dark button now lies over the claim button: a further click sends nothing.
            Click(claim);
            StartTests.RunUntil(() => false, 10);
            // The sleep gives a late frame time to arrive. Available is 0 only if no byte was sent
            // after the claim.
            System.Threading.Thread.Sleep(200);
            Assert.Equal(0, c.Available);
        }
        finally
        {
            NetManager.GetInstance().CloseNet();
            listener.Stop();
        }
    }

    [Fact]
    public void AChestAboveThePointsCannotBeClaimed()
    {
        ActiveRrewardPanel panel = Open();
        ActiveRrewardBoxItem chest = panel.activerrewardBoxList[1];
        Assert.Equal("60", chest.curValue.text);
        Click(chest.gameObject);
        // 60 points are needed and the total is 30, so the chest's info reports that it cannot be
        // claimed.
        Assert.False(((ActiveRrewardBoxInfo)chest.GetItemValue()).IsCanClaim);
        Assert.True(panel.disClaimButton.activeSelf);
        // The [ff0000] and [-] tags are NGUI colour markup around the needed points.
        Assert.Equal("Reach [ff0000]60[-] points to open this chest", panel.labRewardTip.text);
    }

    [Fact]
    public void TheChampionGameTasksGoButtonEntersTheGame()
    {
        ActiveRrewardPanel panel = Open();
        // The scripted reply to the champion request names the enemy team Bob, which is the value
        // the test waits for.
        server = new GameServer("43301 43302 t:Captain b:1 i:10003 i:10000 t:Bob b:1 i:10003 i:8000 b:0");
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        // The go button is found by the row's title, not by its place in the grid.
        ActiveRrewardItem task = panel.itemGrid.GetComponentsInChildren<ActiveRrewardItem>().Single(i => i.titleLabel.text.StartsWith("Champion game"));
        Click(task.BT_Go);
        ChampionGameController c = (ChampionGameController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame);
        Assert.True(StartTests.RunUntil(() => c.enemyChampionGameTeam.name == "Bob"));
    }
}
