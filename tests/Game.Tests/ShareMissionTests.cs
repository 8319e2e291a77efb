/*
 * Tests the share mission panel: mission progress arriving from the server, a share reaching the
 * SDK log, claiming the set's reward, and the goto of an arena mission while its building is
 * closed. State builds the mission body that Open and the share reply dispatch. Open waits for the
 * tables, feeds one state and returns the panel once both rows exist. Dispose closes the network
 * and any scripted server a test started.
 */
using System;
using System.IO;
using GameClientNet;
using Server;
using UnityEngine;
using Util;
using Xunit;

public class ShareMissionTests : IDisposable
{
    GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        server?.Stop();
    }

    /// <summary>
    /// Writes a 1, the done count, a 0 and the reward 50 (the claim test expects diamonds to rise
    /// by exactly this amount). It then writes the mission count and, for each mission, an id
    /// counted from 1 and its progress. State(1, 1, 0) gives missions 1 and 2 at progress 1 and 0.
    /// </summary>
    static ByteBuffer State(int done, params int[] progress)
    {
        ByteBuffer b = new ByteBuffer();
        b.WriteByte(1); b.WriteInt32(done); b.WriteByte(0); b.WriteInt32(50);
        b.WriteByte((byte)progress.Length);
        for (int i = 0; i < progress.Length; i++) { b.WriteInt32(i + 1); b.WriteInt32(progress[i]); }
        return new ByteBuffer(b.ToBytes());
    }

    static ShareMissionPanel Open()
    {
        StartTests.InGame();
        // Both tables must be loaded first, since row 1's title and the mission goals come from
        // them.
        Assert.True(StartTests.RunUntil(() => ShareMissionPool.getInfo(2) != null && SharePool.GetInfo(ShareType.ArenaFight) != null));
        MsgDispatcher.Dispatch(ShareMissionAction.MSG_MISSION_DATA_RESP, State(1, 1, 0));
        PanelManager.GetInstance().ShowPanel("ShareMissionPanel");
        ShareMissionPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel("ShareMissionPanel") as ShareMissionPanel) != null && panel.gameObject.activeInHierarchy
            && panel.itemGrid.GetComponentsInChildren<ShareMissionItem>().Length == 2));
        return panel;
    }

    static ShareMissionItem Row(ShareMissionPanel panel, int i)
    {
        return panel.itemGrid.GetComponentsInChildren<ShareMissionItem>(true)[i];
    }

    [Fact]
    public void MissionsShowProgressAShareReachesTheSdkAndAFinishedRewardIsClaimedOnce()
    {
        ShareMissionPanel panel = Open();
        Assert.Equal("1/2", panel.curNums.text);
        Assert.Equal("Share an arena fight", Row(panel, 1).titleDesc.text);
        Assert.Equal("0/1", Row(panel, 1).curnums.text);

        // Console output is redirected to capture the SDK's log line, and it is restored in
        // finally even if the wait throws.
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            ShareManager.GetInstance().Share_ArenaFight(ChannelType.Android_FaceBook, "S1");
            StartTests.RunUntil(() => log.ToString().Contains("FaceBookSdk"), 20);
        }
        finally { Console.SetOut(old); }
        Assert.Contains("FaceBookSdk: picture share asked for", log.ToString());

        server = new GameServer("11505 11506 b:1");
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        // The share reply gives both missions progress 1. After one step, the set reads 2/2 and
        // row 1 reads 1/1.
        MsgDispatcher.Dispatch(ShareMissionAction.MSG_SHARE_ITEM_RESP, State(2, 1, 1));
        EngineLoop.Step();
        Assert.Equal("2/2", panel.curNums.text);
        Assert.Equal("1/1", Row(panel, 1).curnums.text);
        int diamonds = GameManager.GetInstance().GetPlayer().Diamond;
        // bt_Get claims the finished set through the connected server. The claimed button then
        // replaces it, and diamonds rise by 50.
        UICamera.Notify(panel.bt_Get, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => panel.bt_isGet.activeSelf));
        Assert.False(panel.bt_Get.activeSelf);
        Assert.Equal(diamonds + 50, GameManager.GetInstance().GetPlayer().Diamond);
    }

    [Fact]
    public void TheArenaMissionsGoNamesWhatOpensTheArena()
    {
        ShareMissionPanel panel = Open();
        Assert.True(StartTests.RunUntil(() => ConstructionPool.GetOpenInfo(4) != null));
        // The arena's building, closed.
        MsgDispatcher.Dispatch(42302, new ByteBuffer(new byte[] { 1, 4, 1, 0, 0, 0, 0, 0, 0, 0, 0 }));
        EngineLoop.Step();
        // With the arena's building closed, row 1's goto shows a tip naming the building that
        // opens the arena.
        UICamera.Notify(Row(panel, 1).gotoBT, "OnClick", null);
        Assert.Equal("The arena opens when the War Center is built.", TipManager.GetInstance().panelObj.GetComponentInChildren<FloatTip>().contentLabel.text);
    }

    [Fact]
    public void AnUnfinishedMissionSetCannotBeClaimed()
    {
        ShareMissionPanel panel = Open();
        // With only 1 of 2 missions done, the claim raises a tip and nothing else: getStatue stays
        // 0 and bt_Get remains.
        UICamera.Notify(panel.bt_Get, "OnClick", null);
        FloatTip tip = TipManager.GetInstance().panelObj.GetComponentInChildren<FloatTip>();
        Assert.NotNull(tip);
        Assert.Equal(0, ((ShareMissionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShareMission)).getStatue);
        Assert.True(panel.bt_Get.activeSelf);
    }
}
