using UnityEngine;
using Util;
using Xunit;

public class WorldBossTests
{
    static WorldBossController Boss()
    {
        return (WorldBossController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss);
    }

    static ByteBuffer Buf(System.Action<ByteBuffer> write)
    {
        ByteBuffer b = new ByteBuffer();
        write(b);
        return new ByteBuffer(b.ToBytes());
    }

    // CMSG_BOSS_INFO: state, boss id, killer, start in, alive time, bonus %, captain, nation.
    static ByteBuffer Info(byte state, string killer)
    {
        return Buf(b => { b.WriteByte(state); b.WriteUInt16(1); b.WriteStringByInt16(killer); b.WriteInt32(0); b.WriteUInt16(0); b.WriteUInt16(10); b.WriteUInt16(0); b.WriteByte(0); });
    }

    // CMSG_BOSS_TOP_RANK: count, hp %, players (name, damage), guilds (name, damage), own rank and damage.
    static ByteBuffer Top(float hp)
    {
        return Buf(b =>
        {
            b.WriteByte(2); b.WriteByteArray(System.BitConverter.GetBytes(hp));
            b.WriteByte(2); b.WriteStringByInt16("Ann"); b.WriteInt32(900); b.WriteStringByInt16("Bob"); b.WriteInt32(500);
            b.WriteByte(1); b.WriteStringByInt16("Fleet"); b.WriteInt32(1400);
            b.WriteInt32(3); b.WriteInt32(100);
        });
    }

    // In game, the boss fighting at 80.5% HP, its panel open.
    static WorldBossPanel Open()
    {
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => WarshipPool.GetWorldBossInfo(1) != null, 500));
        MsgDispatcher.Dispatch(6102, Info(2, ""));
        MsgDispatcher.Dispatch(6106, Top(80.5f));
        PanelManager.GetInstance().ShowPanel(Config.WorldBossPanel);
        WorldBossPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = WorldBossPanel.GetInstance()) != null && panel.Label_Hp.text != "", 200));
        return panel;
    }

    static string Labels(UIGrid grid)
    {
        string s = "";
        foreach (Transform t in grid.transform)
        {
            if (t.gameObject.activeSelf) s += t.GetComponent<WorldPlayerItem>() != null ? t.GetComponent<WorldPlayerItem>().Label_Rank.text + t.GetComponent<WorldPlayerItem>().Label_Name.text + " " : t.GetComponent<WorldBossGuildRankItem>().label_name.text + " ";
        }
        return s.Trim();
    }

    [Fact]
    public void BossPanelShowsHpAndAFightEndsOnTheBalancePanel()
    {
        WorldBossPanel panel = Open();
        Assert.Equal("80.50%", panel.Label_Hp.text);

        MsgDispatcher.Dispatch(6106, Top(61f));
        Assert.Equal("61.00%", panel.Label_Hp.text);
        MsgDispatcher.Dispatch(6112, Buf(b => { b.WriteUInt16(30); b.WriteInt32(1234); b.WriteInt32(3); b.WriteUInt16(0); }));
        WorldBossFightBalancePanel balance = null;
        Assert.True(StartTests.RunUntil(() => (balance = PanelManager.GetInstance().GetPanel(Config.WorldBossFightBalancePanel) as WorldBossFightBalancePanel) != null && balance.gameObject.activeSelf, 200));
        StartTests.RunUntil(() => balance.damage.text != "", 50);
        Assert.Equal("1234", balance.damage.text);
    }

    [Fact]
    public void DamageFeedAndRankingsListInOrder()
    {
        WorldBossPanel panel = Open();
        MsgDispatcher.Dispatch(6108, Buf(b => { b.WriteByte(2); b.WriteStringByInt16("Ann"); b.WriteByte(1); b.WriteInt32(300); b.WriteStringByInt16("Bob"); b.WriteByte(1); b.WriteInt32(120); }));
        Assert.True(StartTests.RunUntil(() => panel.damageItemList.Count > 1 && panel.damageItemList[1].label_name.text == "Bob", 200));
        Assert.Equal("+300", panel.damageItemList[0].label_damage.text);

        panel.ShowPlayerRank();
        MsgDispatcher.Dispatch(6116, Buf(b =>
        {
            b.WriteUInt16(2); b.WriteByte(1);
            b.WriteInt32(7); b.WriteByte(1); b.WriteStringByInt16("Ann"); b.WriteByte(30); b.WriteStringByInt16("Fleet"); b.WriteInt32(900);
            b.WriteInt32(8); b.WriteByte(1); b.WriteStringByInt16("Bob"); b.WriteByte(20); b.WriteStringByInt16(""); b.WriteInt32(500);
            b.WriteInt32(0); b.WriteInt32(0);
        }));
        Assert.Equal("1Ann 2Bob", Labels(panel.RankPlayerGrid));
        Assert.Equal("1/1", panel.label_PageNum_player.text);

        panel.ShowGuild();
        MsgDispatcher.Dispatch(6118, Buf(b =>
        {
            b.WriteUInt16(2); b.WriteByte(1);
            b.WriteInt32(1); b.WriteStringByInt16("Fleet"); b.WriteByte(3); b.WriteInt32(1400);
            b.WriteInt32(2); b.WriteStringByInt16("Navy"); b.WriteByte(2); b.WriteInt32(700);
            b.WriteInt32(0); b.WriteInt32(0); b.WriteStringByInt16(""); b.WriteByte(0); b.WriteInt32(0);
        }));
        Assert.Equal("Fleet Navy", Labels(panel.RankGuildGrid));
    }
}
