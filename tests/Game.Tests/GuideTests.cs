/*
 * Tests the new-player guide. Guide progress arrives in 2702 bodies that the tests dispatch, and
 * each step shows a speaker, text and a ring pointing at a target object. When a guide chain
 * finishes, the client sends its finished-guide bitmask in a 2703 message. One test connects the
 * client to a loopback listener and reads frames until that report arrives.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using GameClientNet;
using UnityEngine;
using Util;
using Xunit;

public class GuideTests
{
    /// <summary>
    /// Reaches the guide controller of the game's current player.
    /// </summary>
    static GuideController Guide() { return (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE); }

    /// <summary>
    /// Dispatches a 2702 body holding only the progress value, as if the server had sent it.
    /// </summary>
    static void Progress(int data)
    {
        ByteBuffer b = new ByteBuffer();
        b.WriteInt32(data);
        MsgDispatcher.Dispatch(2702, new ByteBuffer(b.ToBytes()));
    }

    static void Click(GameObject go) { UICamera.Notify(go, "OnClick", null); }

    // The first 2703 the client sends: the finished-guide bitmask.
    static int Reported(BinaryReader server)
    {
        while (true)
        {
            short len = server.ReadInt16();
            short id = server.ReadInt16();
            if (id == 2703)
                return server.ReadInt32();
            // Skips the body of any other message the client sent first.
            server.ReadBytes(len - 2);
        }
    }

    [Fact]
    public void NewCommanderIsLedFromTheOpeningDialogueToTheFirstStageAndTheFinishedGuideIsReported()
    {
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => GuidePool.GetQueueInfo(0) != null && PlotPool.GetInfo(1, 1) != null, 500));
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            // Connects to the listener's port, which the system chose because the listener was
            // bound to port 0.
            NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port, (int)NetType.GATEWAY_NET);
            TcpClient client = listener.AcceptTcpClient();
            // A missing report makes the read throw after five seconds instead of hanging the
            // test.
            client.ReceiveTimeout = 5000;
            Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected, 500));
            Progress(0);
            PanelManager.GetInstance().ShowPanel(Config.PlayerPanel);
            GuidePanel panel = null;
            Assert.True(StartTests.RunUntil(() => (panel = GuidePanel.GetInstance()) != null && panel.nameLabel.text == "Admiral Hale", 500));
            Assert.Equal("Welcome to the harbour. The fleet is yours now.", panel.textLabel.text);
            Assert.False(panel.Ring.activeSelf);
            // Two clicks move through the opening dialogue to the first step with a pointer.
            Click(panel.btnNext);
            Click(panel.btnNext);
            Assert.True(StartTests.RunUntil(() => panel.Ring.activeSelf, 200));
            // The ring points at the object named islandPanel, and clicking it moves the guide on.
            Assert.Equal("islandPanel", panel.target.name);
            Click(panel.target);
            Assert.True(StartTests.RunUntil(() => panel.Ring.activeSelf && panel.target.name == "normalToggle", 200));
            Assert.False(Guide().IsFinishGuide(GuideType.Guanka));
            Click(panel.target);
            // The bit for Guanka is set and Mission's is not, so only the finished chain is
            // reported.
            int reported = Reported(new BinaryReader(client.GetStream()));
            Assert.True(FillBitElementHelper.CheckInt32Element(reported, (int)GuideType.Guanka));
            Assert.False(FillBitElementHelper.CheckInt32Element(reported, (int)GuideType.Mission));
            Assert.True(Guide().IsFinishGuide(GuideType.Guanka));
            Assert.True(StartTests.RunUntil(() => panel.target != null && panel.target.name == "btnFight", 200));
            Assert.Equal("Tap Fight to sail into your first stage.", panel.textLabel.text);
        }
        finally
        {
            NetManager.GetInstance().CloseNet();
            listener.Stop();
        }
    }

    [Fact]
    public void SavedProgressResumesAtTheFirstUnfinishedGuideAndAFinishedOrSkippedChainShowsNothing()
    {
        Player player = StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => GuidePool.GetQueueInfo(0) != null, 500));
        // With progress 1, the queue is the mission guide.
        Progress(1);
        Assert.IsType<GuideForMission>(Guide().GetGuideQueue());
        // With progress 9, no guide is left to show.
        Guide().SetGuideData(9);
        Assert.Null(Guide().GetGuideQueue());
        // A player past level 5 skips the early guides.
        GuideController fresh = new GuideController();
        fresh.Init(player);
        fresh.InitGuide(0);
        // Set after InitGuide; the asserts still see no queue and the mission guide counted as
        // finished.
        player.level = 10;
        Assert.Null(fresh.GetGuideQueue());
        Assert.True(fresh.IsFinishGuide(GuideType.Mission));
    }

    [Fact]
    public void AStepWhosePanelIsNotOpenShowsItsTextWithoutAPointer()
    {
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => GuidePool.GetQueueInfo(0) != null, 500));
        Progress(0);
        // The step runs as a coroutine on GameManager, since it waits over frames.
        GameManager.GetInstance().StartCoroutine(Guide().DoStep(1002));
        GuidePanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = GuidePanel.GetInstance()) != null && panel.textLabel.text.StartsWith("Welcome aboard"), 200));
        // The step's panel is not open, so there is no target, no ring and no next button.
        Assert.Null(panel.target);
        Assert.False(panel.Ring.activeSelf);
        Assert.False(panel.btnNext.activeSelf);
    }
}
