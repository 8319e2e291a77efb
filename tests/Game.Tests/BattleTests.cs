using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using GameClientNet;
using UnityEngine;
using Util;
using Xunit;

public class BattleTests : System.IDisposable
{
    Server.GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        server?.Stop();
    }

    static BattleController Battle()
    {
        return (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
    }

    static ByteBuffer Buf(System.Action<ByteBuffer> write)
    {
        ByteBuffer b = new ByteBuffer();
        write(b);
        return new ByteBuffer(b.ToBytes());
    }

    // The player's two ships (table rows 20001, 20003), team 1 of both, stage 1 open: as at login; a captain id
    // puts a level 1 Nelson (301) of that id on the first.
    public static void Fleet(int captain = 0)
    {
        StartTests.InGame();
        BattleController.gameState = FightStatus.End; // static: another test's battle may have left it
        Assert.True(StartTests.RunUntil(() => WarshipPool.GetWarshipInfo(20001) != null && GuankaPool.GetInstance().GetGuankaInfo(1) != null, 500));
        if (captain != 0)
            MsgDispatcher.Dispatch(42002, Buf(b => { b.WriteUInt16(1); CrewTests.Captain(b, captain, 301, 1); }));
        MsgDispatcher.Dispatch(4002, Buf(b =>
        {
            b.WriteByte(2);
            foreach (ushort id in new ushort[] { 20001, 20003 })
            {
                b.WriteUInt16(id); b.WriteInt32(id == 20001 ? captain : 0); b.WriteUInt16(100);
                b.WriteByte(0); b.WriteByte(0); b.WriteByte(0); b.WriteInt32(0); b.WriteByte(0);
            }
            b.WriteByte(0); b.WriteByte(0);
        }));
        MsgDispatcher.Dispatch(42210, Buf(b => { b.WriteByte(1); b.WriteByte(2); b.WriteUInt16(20001); b.WriteUInt16(20003); }));
        MsgDispatcher.Dispatch(43002, Buf(b => { b.WriteInt16(1); b.WriteInt16(1); b.WriteByte(0); }));
    }

    // The game connected to a listener that stands for the server: the server's end of the connection.
    internal static TcpClient Connect(TcpListener server)
    {
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)((IPEndPoint)server.LocalEndpoint).Port, (int)NetType.GATEWAY_NET);
        TcpClient c = server.AcceptTcpClient();
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected, 500));
        return c;
    }

    // Runs the game until it sends a request with that id on the connection; the request's body.
    internal static ByteBuffer Request(TcpClient c, ushort id, int frames = 3000)
    {
        ByteBuffer found = null;
        Assert.True(StartTests.RunUntil(() =>
        {
            while (found == null && c.Available >= 4)
            {
                byte[] head = Read(c, 4);
                byte[] body = Read(c, System.BitConverter.ToUInt16(head, 0) - 2);
                if (System.BitConverter.ToUInt16(head, 2) == id)
                    found = new ByteBuffer(body);
            }
            return found != null;
        }, frames));
        return found;
    }

    static byte[] Read(TcpClient c, int n)
    {
        byte[] b = new byte[n];
        for (int got = 0; got < n; ) got += c.GetStream().Read(b, got, n - got);
        return b;
    }

    // The server's reply on the connection: a frame of that id and body.
    internal static void Reply(TcpClient c, ushort id, System.Action<ByteBuffer> write)
    {
        ByteBuffer frame = new ByteBuffer(), b = new ByteBuffer();
        write(b);
        byte[] body = b.ToBytes();
        frame.WriteUInt16((ushort)(body.Length + 2)); frame.WriteUInt16(id); frame.WriteByteArray(body);
        c.GetStream().Write(frame.ToBytes());
    }

    static void StartStage()
    {
        Fleet();
        FightStage();
    }

    static void FightStage()
    {
        ((GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA)).StartGuanka(1);
        Assert.True(StartTests.RunUntil(() => BattleController.gameState == FightStatus.Battle && Battle().isCanFire, 300));
    }

    [Fact]
    public void StageBattleRunsToAWinAndReportsThreeStars()
    {
        StartStage();
        List<AbsWarship> enemies = new List<AbsWarship>(Battle().enemyFightCorps.GetShipList());
        Assert.Equal(2, enemies.Count);
        Assert.True(StartTests.RunUntil(() => enemies.TrueForAll(e => e.isDead), 3000));
        Assert.True(StartTests.RunUntil(() => BattleController.gameState == FightStatus.End, 10));
        Assert.True(Battle().IsWin);
        Assert.Equal(3, ((GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA)).StarNum);
    }

    // A loss gains no captain exp, whatever the last won stage's reply (43004) gave.
    [Fact]
    public void GivingUpFromThePauseMenuIsALoss()
    {
        Fleet();
        MsgDispatcher.Dispatch(43004, Buf(b => { b.WriteInt16(1); b.WriteByte(0); b.WriteInt32(50); b.WriteInt32(20); b.WriteByte(0); b.WriteByte(0); }));
        FightStage();
        new GameObject("Tips").AddComponent<PauseFightTips>().Exit();
        Assert.Equal(FightStatus.End, BattleController.gameState);
        BattleReportPanel report = null;
        Assert.True(StartTests.RunUntil(() => (report = PanelManager.GetInstance().GetPanel(Config.BattleReportPanel) as BattleReportPanel) != null, 100));
        Assert.False(Battle().IsWin);
        Assert.Equal(0, ((GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA)).captainExp);
        // The report's exit leaves the battle for the stage map, under the top bar the fight hid.
        UICamera.Notify(report.transform.Find("BtnExit").gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is GuankaMapPanel, 500));
        Assert.True(StartTests.RunUntil(() => PlayerTitle.GetInstance().gameObject.activeSelf, 10));
    }

    // A won stage's 150 captain exp (43004) takes the fleet's captain a level up: the report's bar fills, pops the
    // level-up and fills on with the rest, to its end.
    [Fact]
    public void ACaptainsLevelUpInTheStageReportRunsToItsEnd()
    {
        Fleet(1);
        MsgDispatcher.Dispatch(43004, Buf(b => { b.WriteInt16(1); b.WriteByte(3); b.WriteInt32(50); b.WriteInt32(150); b.WriteByte(0); b.WriteByte(0); }));
        BattleReportPanel report = null;
        Assert.True(StartTests.RunUntil(() => (report = PanelManager.GetInstance().GetPanel(Config.BattleReportPanel) as BattleReportPanel) != null, 100));
        StartTests.RunUntil(() => false, 600);
        CaptainExpItem item = Assert.Single(report.captainGrid.GetComponentsInChildren<CaptainExpItem>());
        Assert.Equal("Lv.2", item.labNameLv.text);
        Assert.True(item.upgradeTip.activeSelf);
        Assert.True(item.slider.value > 0);
    }

    [Fact]
    public void TheStageMapsTabsKeepOneOn()
    {
        Fleet();
        PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel);
        GuankaMapPanel map = null;
        Assert.True(StartTests.RunUntil(() => (map = GuankaMapPanel.GetInstance()) != null && map.gameObject.activeSelf, 100));
        UICamera.Notify(map.hardToggle.gameObject, "OnClick", null);
        Assert.True(map.hardToggle.value && !map.normalToggle.value);
        Assert.Equal(GuankaLevel.Hard, map.curLevel);
        UICamera.Notify(map.normalToggle.gameObject, "OnClick", null);
        // A tap on the tab that is on (the guide's "Tap Normal.") keeps it on.
        UICamera.Notify(map.normalToggle.gameObject, "OnClick", null);
        Assert.True(map.normalToggle.value && !map.hardToggle.value);
        Assert.Equal(GuankaLevel.Normal, map.curLevel);
    }

    // A military rank fight given up reports its end (46407); the server's answer takes the player back to the
    // ladder, as the arena's balance panel does.
    [Fact]
    public void AMilitaryRankFightEndsBackOnItsPanel()
    {
        Fleet();
        server = StartTests.Serve("46407 46408 b:2 i:50 i:370", 500);
        // 46406: fight accepted, a robot fleet of one Bulwark.
        MsgDispatcher.Dispatch(46406, Buf(b => { b.WriteByte(0); b.WriteByte(1); b.WriteByte(1); b.WriteUInt16(20001); }));
        Assert.True(StartTests.RunUntil(() => BattleController.gameState == FightStatus.Battle, 300));
        new GameObject("Tips").AddComponent<PauseFightTips>().Exit();
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is MilitaryRankPanel, 500));
        // Its close goes on to the main screen that the way back built.
        UICamera.Notify(PanelManager.GetInstance().GetCurrentPanel().transform.Find("BtnClose").gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is PlayerPanel, 100));
    }

    // A capture fight (46310) given up reports its end (46315); the server's answer takes the player back to the
    // union's islands, as the attack's and the plunder's do.
    [Fact]
    public void ACaptureFightEndsBackOnTheUnionsIslands()
    {
        Fleet();
        CrossNationUnionWarController war = (CrossNationUnionWarController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar);
        // The island tapped (IslandDetailItem): union 2.9's island 1, held by NPC pirates.
        war.selectIsland = new CrossNationIsland { unionId = "2.9", islandId = 1 };
        war.selectUnionPlayer = new CrossNationUnionPlayer { playerName = "Pirates", isNPC = true };
        server = StartTests.Serve("46315 46316 b:0 i:3 i:600", 500);
        // 46310: fight, one Bulwark at full hp.
        MsgDispatcher.Dispatch(46310, Buf(b => { b.WriteByte(0); b.WriteByte(1); b.WriteUInt16(20001); b.WriteInt32(0);
            b.WriteByte(0); b.WriteByte(0); b.WriteByte(0); b.WriteInt32(0); b.WriteByte(0); b.WriteInt32(10000); }));
        Assert.True(StartTests.RunUntil(() => BattleController.gameState == FightStatus.Battle, 300));
        new GameObject("Tips").AddComponent<PauseFightTips>().Exit();
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is CrossNationIslandDetailPanel, 500));
    }

    [Fact]
    public void AShellTakesAttackLessArmourAndASunkShipLeavesTheFight()
    {
        StartStage();
        WarShip self = ShipController.Instance.GetShips(FightCamp.Self)[0];
        WarShip enemy = ShipController.Instance.GetNearestEnemy(self);
        FightProperty fp = enemy.shipData.GetFightProperty();
        fp.reductionPercent = 5000;
        float hp = fp.hp;
        Shell shell = self.cannons[0].Fire(enemy);
        Assert.True(StartTests.RunUntil(() => shell.isDamage, 600));
        Assert.InRange(hp - fp.hp, 148.5f, 151.5f);
        enemy.shipData.Damage(self.shipData, fp.hp);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.NotSame(enemy, ShipController.Instance.GetNearestEnemy(self));
    }

    // A hit shows its damage over the ship hit and gives that ship 40 rage split over the shooter's guns; the
    // shooter gains 10.
    [Fact]
    public void AHitShowsItsNumberAndFillsRage()
    {
        StartStage();
        Battle().isCanFire = false;
        WarShip self = ShipController.Instance.GetShips(FightCamp.Self)[0];
        WarShip enemy = ShipController.Instance.GetNearestEnemy(self);
        float hp = enemy.shipData.GetFightProperty().hp;
        Shell shell = self.cannons[0].Fire(enemy);
        Assert.True(StartTests.RunUntil(() => shell.isDamage, 600));
        UINum num = enemy.bloodNumText.GetComponentInChildren<UINum>();
        int dealt = (int)(hp - enemy.shipData.GetFightProperty().hp);
        Assert.InRange(num.num, dealt - 1, dealt + 1);
        Assert.Equal(40f, enemy.shipData.rageValue);
        Assert.Equal(10f, self.shipData.rageValue);
    }

    // A shell in flight stays in the air while the game is paused and lands once it goes on.
    [Fact]
    public void AShellInFlightWaitsWhilePaused()
    {
        StartStage();
        Battle().isCanFire = false;
        WarShip self = ShipController.Instance.GetShips(FightCamp.Self)[0];
        Shell shell = self.cannons[0].Fire(ShipController.Instance.GetNearestEnemy(self));
        Battle().StopBattle();
        StartTests.RunUntil(() => shell.isDamage, 300);
        Assert.False(shell.isDamage);
        Battle().ContinueBattle();
        Assert.True(StartTests.RunUntil(() => shell.isDamage, 600));
    }

    // A ship that fired before a pause reloads from the resume: the paused time is no reload.
    [Fact]
    public void AfterAPauseShipsReloadFromTheResume()
    {
        StartStage();
        WarShip self = ShipController.Instance.GetShips(FightCamp.Self)[0];
        Assert.True(StartTests.RunUntil(() => self.shipData.IsAttack, 600));
        Battle().StopBattle();
        StartTests.RunUntil(() => false, 150);
        Battle().ContinueBattle();
        self.shipData.IsAttack = false;
        StartTests.RunUntil(() => self.shipData.IsAttack, 10);
        Assert.False(self.shipData.IsAttack);
    }
}
