/*
 * Exercises the limited-activity panel and its LimitActivityController. Open shows the panel and
 * feeds it the list reply that List builds with ActivityTests.Body. The tests read buttons, timers
 * and goods, and click through to a shop, a fruit machine wheel, a goal row and an event page.
 * Where a request must be answered, a scripted GameServer is started with StartTests.Serve, either
 * by Open or partway through a test, and Dispose stops it. Each list reply dispatched replaces the
 * controller's activities rather than adding to them.
 */
using System;
using System.Linq;
using GameClientNet;
using Server;
using UnityEngine;
using Xunit;

public class LimitActivityTests : IDisposable
{
    GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        server?.Stop();
    }

    static LimitActivityController C()
    {
        return (LimitActivityController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY);
    }

    // The list reply: the limited shop (2 h left), then a recharge goal (1 h left) with a reward.
    static void List(int shopSeconds)
    {
        // shopSeconds is the shop's remaining time, so List(0) gives a shop that has already
        // ended.
        MsgDispatcher.Dispatch(MsgType.MT_RESP_LIMIT_ACTIVITY_LIST, ActivityTests.Body((byte)2,
            (byte)54, (ushort)2, "5-1", "5-8", (byte)7, 0, 0, (byte)0, (byte)0, (byte)0, shopSeconds,
            (byte)59, (ushort)1, "5-1", "5-8", (byte)7, 0, 1, (byte)1, (byte)0, (byte)1, (byte)3, (ushort)1001, 2, "", 3600, (byte)0));
    }

    LimitActivityPanel Open(int shopSeconds, string script = null)
    {
        StartTests.InGame();
        // A server is started only when a script is given; tests that need one later call
        // StartTests.Serve themselves.
        if (script != null)
            server = StartTests.Serve(script);
        C().currentLimitActivityType = ActivityType.None;
        PanelManager.GetInstance().ShowPanel(Config.LimitActivityPanel);
        LimitActivityPanel panel = null;
        // Polls at most 50 times until the panel pool returns the same object as the panel's own
        // GetInstance. The list is dispatched only after that, so the open panel receives it.
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.LimitActivityPanel) as LimitActivityPanel) != null && panel == LimitActivityPanel.GetInstance(), 50));
        List(shopSeconds);
        return panel;
    }

    static LimitShopGoodsItem[] Goods(LimitActivityPanel panel)
    {
        // Only items whose own objects are active are counted, since the page can hold item
        // objects that are switched off.
        return panel.activityParent.GetComponentsInChildren<LimitShopGoodsItem>().Where(i => i.gameObject.activeSelf).ToArray();
    }

    [Fact]
    public void PanelCountsDownAndTheShopListsGoodsSellingWithinTheirLimits()
    {
        LimitActivityPanel panel = Open(7200);
        var buttons = panel.grid.GetComponentsInChildren<LimitActivityButtonItem>();
        Assert.Equal(new[] { "Limited shop", "Single recharge" }, buttons.Select(b => b.labName.text));
        // A condition that never holds makes RunUntil run out its whole bound of 2. That is long
        // enough for the countdown to lose one second, so 7200 s reads 01:59:59.
        StartTests.RunUntil(() => false, 2);
        Assert.Equal("01:59:59", panel.timeLabel.text);

        // Goods 1001 is sold out, 2001 has 2 buys left; a buy request answers for 2001.
        server = StartTests.Serve("6205 6206 b:2 b:3 s:1001 i:1 i:40 i:30 s:0 b:3 s:2001 i:5 i:100 i:50 s:2\n6207 6208 s:2001 s:1");
        StartTests.RunUntil(() => false, 1);
        LimitActivityButtonItem shop = panel.grid.GetComponentsInChildren<LimitActivityButtonItem>().First(b => b.labName.text == "Limited shop");
        UICamera.Notify(shop.gameObject, "OnClick", null);
        // Tapping the shop button requests its goods; the test waits until both active goods rows
        // exist.
        Assert.True(StartTests.RunUntil(() => Goods(panel).Length == 2));
        LimitShopGoodsItem[] goods = Goods(panel);
        Assert.Equal(new[] { "30", "50" }, goods.Select(g => g.priceLabel.text));
        Assert.Equal("-50%", goods[1].discountLabel.text);

        StartTests.RunUntil(() => false, 1);
        // Tapping the price buys goods 2001. Its limit drops from 2 to 1 once the reply arrives,
        // while the sold-out 1001 stays at 0.
        UICamera.Notify(goods[1].priceLabel.gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => goods[1].limitCountLabel.text == "1"));
        Assert.Equal("0", goods[0].limitCountLabel.text);
    }

    [Fact]
    public void OpenedOnALimitedShopThePanelListsItsGoodsWithoutATap()
    {
        // The shop is the first activity in the list, so the panel requests its goods on its own
        // as soon as the list arrives.
        LimitActivityPanel panel = Open(7200, "6205 6206 b:2 b:3 s:1001 i:1 i:40 i:30 s:1 b:3 s:2001 i:5 i:100 i:50 s:1");
        Assert.True(StartTests.RunUntil(() => Goods(panel).Length == 2));
        Assert.Equal(new[] { "30", "50" }, Goods(panel).Select(g => g.priceLabel.text));
    }

    [Fact]
    public void TheFruitMachinesTenSpinsShowTheSuperPrizeTheReplyNames()
    {
        // Ten spins land on slots 0 and 13; the reply's gold is 900, the super prize now 600.
        LimitActivityPanel panel = Open(7200, "5705 5706 i:7 b:2 b:0 b:13 i:900 i:600");
        // Wheel 7: slot 0 gives 100 gold, slot 13 (the super prize) 500; an hour left, a free spin.
        MsgDispatcher.Dispatch(5702, ActivityTests.Body(7, (byte)2, (byte)0, (byte)1, 1, 100, (byte)13, (byte)1, 1, 500, 3600, (byte)1));
        MsgDispatcher.Dispatch(MsgType.MT_RESP_LIMIT_ACTIVITY_LIST, ActivityTests.Body((byte)1,
            (byte)6, (ushort)3, "5-1", "5-8", (byte)7, 0, 0, (byte)0, (byte)0, (byte)0, 7200, (byte)0));
        // This list holds only one activity, so button 0 is the fruit machine.
        UICamera.Notify(panel.grid.GetComponentsInChildren<LimitActivityButtonItem>()[0].gameObject, "OnClick", null);
        // Waits at most 50 times for the wheel's ten-spin button. The super prize first shows 500,
        // taken from the wheel message.
        Assert.True(StartTests.RunUntil(() => TurntableItemGroup.GetInstance() != null && TurntableItemGroup.GetInstance().tenBtn.activeInHierarchy, 50));
        TurntableItemGroup wheel = TurntableItemGroup.GetInstance();
        Assert.Equal("500", wheel.labSuperReward.text);
        UICamera.Notify(wheel.tenBtn, "OnClick", null);
        // Ten spins are answered with two slots, so Ten_Reward holds two entries. The super prize
        // label then takes 600 from the reply.
        Assert.True(StartTests.RunUntil(() => ActivityTests.Activities().Ten_Reward.Count == 2, 200));
        Assert.Equal("600", wheel.labSuperReward.text);
    }

    [Fact]
    public void ANewListReplacesTheOldOneAndARunOutTimerShowsTheEndedText()
    {
        LimitActivityPanel panel = Open(7200);
        // A second list with the same two activities replaces the first. There are still two types
        // and only one entry for 54, and the shop timer now starts at 0.
        List(0);
        Assert.Equal(2, C().GetLimitActivityTypeList().Count);
        Assert.Single(C().GetActivityDataByTypeId(54));
        StartTests.RunUntil(() => false, 2);
        // An expired timer shows the ended text from ConfigString 3532 instead of a time.
        Assert.Equal(Config.ConfigString[3532], panel.timeLabel.text);
        // The 7 comes from the list's day field.
        Assert.Equal("7 days", panel.grid.GetComponentsInChildren<LimitActivityButtonItem>()[0].dayLabel.text);
    }

    [Fact]
    public void AGoalRowClaimsAndAnEventPagesGoOpensTheStageMap()
    {
        LimitActivityPanel panel = Open(7200);
        // The claim request's reply is scripted here, after the panel is already open.
        server = StartTests.Serve("6203 6204 s:1");
        StartTests.RunUntil(() => false, 1);
        // The single recharge's goal row.
        UICamera.Notify(panel.grid.GetComponentsInChildren<LimitActivityButtonItem>()[1].gameObject, "OnClick", null);
        LimitActivityItem row = null;
        Assert.True(StartTests.RunUntil(() => (row = panel.activityGrid.GetComponentsInChildren<LimitActivityItem>().FirstOrDefault()) != null && row.claimBtn.activeSelf, 50));
        // Claiming waits for the server; when it answers, the claimed mark replaces the claim
        // button.
        UICamera.Notify(row.claimBtn, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => row.claimedObj.activeSelf, 200));
        Assert.False(row.claimBtn.activeSelf);

        // Double drops (51): its page's go.
        MsgDispatcher.Dispatch(MsgType.MT_RESP_LIMIT_ACTIVITY_LIST, ActivityTests.Body((byte)1,
            (byte)51, (ushort)4, "5-1", "5-8", (byte)7, 0, 0, (byte)0, (byte)0, (byte)0, 7200, (byte)0));
        // The new list holds only double drops, so button 0 now opens its page.
        UICamera.Notify(panel.grid.GetComponentsInChildren<LimitActivityButtonItem>()[0].gameObject, "OnClick", null);
        Transform go = null;
        // The page is instantiated from a prefab, so its instance name carries Unity's (Clone)
        // suffix in the path to BtnGo.
        Assert.True(StartTests.RunUntil(() => (go = panel.activityParent.transform.Find("51Activity(Clone)/BtnGo")) != null && go.gameObject.activeInHierarchy, 50));
        UICamera.Notify(go.gameObject, "OnClick", null);
        // Go leaves the activity panel and opens the stage map panel.
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is GuankaMapPanel, 50));
    }

    [Fact]
    public void AGoalRowReadsItsSentenceWithItsNumber()
    {
        LimitActivityPanel panel = Open(7200);
        StartTests.RunUntil(() => false, 1);
        // The single recharge's goal: 1 at once.
        UICamera.Notify(panel.grid.GetComponentsInChildren<LimitActivityButtonItem>()[1].gameObject, "OnClick", null);
        LimitActivityItem row = null;
        Assert.True(StartTests.RunUntil(() => (row = panel.activityGrid.GetComponentsInChildren<LimitActivityItem>().FirstOrDefault()) != null && row.claimBtn.activeSelf, 50));
        Assert.True(row.contextItem.finishNum.gameObject.activeInHierarchy);
        // The sentence wraps the goal's number in a colour tag.
        Assert.Equal("Recharge [FFFF00]1 diamonds[-] at once", row.contextItem.finishNum.text);
    }

    [Fact]
    public void OnlyAGiftBagActivityCarriesATitleAndText()
    {
        StartTests.InGame();
        // Type 30 carries two extra strings, its title and its text, before its 60 seconds. The
        // controller stores them on that activity's data.
        MsgDispatcher.Dispatch(MsgType.MT_RESP_LIMIT_ACTIVITY_LIST, ActivityTests.Body((byte)1,
            (byte)30, (ushort)9, "", "", (byte)1, 0, 0, (byte)0, (byte)0, (byte)0, "Hamster bag", "Buy it", 60, (byte)1, (byte)4));
        LimitActivityData data = C().GetLimitActivityData(30);
        Assert.Equal("Hamster bag", data.name);
        Assert.Equal("Buy it", data.context);
        Assert.Equal(60, (int)data.leftTime.currentTimeByDouble);
    }
}
