/*
 * Covers attendance, online rewards, the lottery wheel and the month and week cards. Each test
 * puts the client in game, loads the activity tables, opens a panel and feeds replies through
 * MsgDispatcher with ActivityTests.Body. Where a button sends a request, a GameServer is started
 * with a reply script and connected before the press, so the reply comes back over the network
 * over later frames. Dispose closes the connection and stops any server after every test, so no
 * connection is left open for the next test.
 */
using System;
using GameClientNet;
using Server;
using System.Linq;
using UnityEngine;
using Xunit;

public class Events2Tests : IDisposable
{
    GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        // Only the tests that start a server set this field, so it can be null here.
        server?.Stop();
    }

    /// <summary>
    /// Opens the attendance panel and sends the 5802 state for month 1, with one day signed. The
    /// caller decides whether today counts as signed.
    /// </summary>
    static AttendancePanel Attendance(byte signedToday)
    {
        StartTests.InGame();
        ActivityTests.Loaded();
        PanelManager.GetInstance().ShowPanel("AttendancePanel");
        AttendancePanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetCurrentPanel() as AttendancePanel) != null, 50));
        // Month 1 (Data/monthCheck.xml), one day signed, 1 = today not yet signed.
        MsgDispatcher.Dispatch(5802, ActivityTests.Body((byte)1, (byte)1, signedToday));
        return panel;
    }

    [Fact]
    public void AttendanceSignsTheDayInOnce()
    {
        AttendancePanel panel = Attendance(1);
        Assert.Equal("2", panel.monthCheckItem.labDay.text);
        // The press comes before the 5804 reply. A reply byte of 1 brings the count to 2 and hides
        // the button.
        UICamera.Notify(panel.AttendanceButton.gameObject, "OnClick", null);
        MsgDispatcher.Dispatch(5804, ActivityTests.Body((byte)1));
        ActivityController c = ActivityTests.Activities();
        Assert.Equal(2, c.MonthCheckCount);
        Assert.False(panel.AttendanceButton.gameObject.activeSelf);
        Assert.Equal("2", panel.monthCheckItem.labDay.text);
    }

    [Fact]
    public void AFailedOrDoneSignInChangesNothing()
    {
        AttendancePanel panel = Attendance(1);
        // A reply byte of 0 leaves both the button and the day label as they were.
        MsgDispatcher.Dispatch(5804, ActivityTests.Body((byte)0));
        Assert.True(panel.AttendanceButton.gameObject.activeSelf);
        Assert.Equal("2", panel.monthCheckItem.labDay.text);
        // Signed already today: the button is gone and the day signed shows.
        MsgDispatcher.Dispatch(5802, ActivityTests.Body((byte)1, (byte)2, (byte)0));
        Assert.False(panel.AttendanceButton.gameObject.activeSelf);
        Assert.Equal("2", panel.monthCheckItem.labDay.text);
    }

    [Fact]
    public void TheOnlineRewardListsTheNextRowsRewardsAndNoneAfterTheLast()
    {
        AttendancePanel panel = Attendance(1);
        // None taken: row 1 of Data/onlineReward.xml.
        Assert.Equal(new[] { "x2000", "x20" }, panel.TimeTable.GetComponentsInChildren<RewardItem>().Select(r => r.labCount.text));
        // After one reward is taken, the list shows the next row's rewards. A 2 then means none
        // are left: the current row is hidden and the title is shown.
        MsgDispatcher.Dispatch(8902, ActivityTests.Body(1, 1800));
        Assert.Equal(new[] { "x5000" }, panel.TimeTable.GetComponentsInChildren<RewardItem>().Select(r => r.labCount.text));
        MsgDispatcher.Dispatch(8902, ActivityTests.Body(2, 0));
        Assert.False(panel.curShowObj.activeSelf);
        Assert.True(panel.showTitle.gameObject.activeSelf);
    }

    [Fact]
    public void ALotteryDrawShowsItsPrize()
    {
        StartTests.InGame();
        ActivityTests.Loaded();
        LimitActivityController c = (LimitActivityController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY);
        c.currentLimitActivityType = ActivityType.PURCHASE_LOTTERY;
        PanelManager.GetInstance().ShowPanel(Config.LimitActivityPanel);
        Assert.True(StartTests.RunUntil(() => LimitActivityPanel.GetInstance() != null, 50));
        PurchaseLotteryActivityItemGroup page = (PurchaseLotteryActivityItemGroup)LimitActivityPanel.GetInstance().GetActivityItemGroup(ActivityType.PURCHASE_LOTTERY);
        MsgDispatcher.Dispatch(MsgType.MT_RESP_LIMIT_ACTIVITY_LIST, ActivityTests.Body((byte)1,
            (byte)46, (ushort)3, "5-1", "5-8", (byte)7, 0, 0, (byte)0, (byte)0, (byte)0, 7200, (byte)0));
        // One tier (300 recharged): the whole wheel, slot by slot (slot n: n * 100 + 100 gold), one draw left, none taken.
        object[] body = new object[] { (byte)1, 300, (byte)12 }
            .Concat(Enumerable.Range(0, 12).SelectMany(n => new object[] { (byte)n, (byte)1, (ushort)2, n * 100 + 100 }))
            .Concat(new object[] { (byte)1, (byte)0 }).ToArray();
        MsgDispatcher.Dispatch(MsgType.MT_RESP_PURCHASE_LOTTERY_INFO, ActivityTests.Body(body));
        Assert.True(page.canObj.activeSelf);
        // The draw button asks the server, which answers slot 9 and no draw left.
        server = new GameServer("6211 6212 i:300 b:9 b:0");
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        // The test waits for the connection first, so the press below sends its request over a
        // live connection.
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        UICamera.Notify(page.canObj, "OnClick", null);
        // fgObj turning on and then off again brackets the wheel's spin. The prize checks run only
        // after it stops.
        Assert.True(StartTests.RunUntil(() => page.fgObj.activeSelf, 500));
        Assert.True(StartTests.RunUntil(() => !page.fgObj.activeSelf, 500));
        // The wheel stops on the slot whose prize the tip names.
        Assert.Contains("+1000", string.Join("|", UnityEngine.Object.FindObjectsOfType<PropertyTextItem>().Select(p => p.label.text)));
        Assert.True(page.GetItemByPos(9).selectObj.activeSelf);
        Assert.Equal("1000", page.GetItemByPos(9).countLabel.text);
        Assert.True(page.noObj.activeSelf);
    }

    [Fact]
    public void TheMonthCardsDailyDiamondsAreTakenOnceADay()
    {
        StartTests.InGame();
        ActivityTests.Loaded();
        ActivityController c = ActivityTests.Activities();
        GameManager.GetInstance().StartCoroutine(c.ShowActivityPanel(ActivityController.ActivityPanelType.ZCG, ActivityType.NULL));
        Assert.True(StartTests.RunUntil(() => ActivityPanel.GetInstance() != null, 50));
        ActivityPanel panel = ActivityPanel.GetInstance();
        // The month card is open; the person picks it in the list.
        MsgDispatcher.Dispatch(5662, ActivityTests.Body((byte)1, (byte)ActivityType.MONTH_CARD));
        Assert.True(StartTests.RunUntil(() => panel.openItemListPool.GetItemList().Count > 0, 50));
        panel.OnClickActivity(panel.openItemListPool.GetItemList()[0]);
        YueKaItemGroup page = (YueKaItemGroup)panel.GetActivityItemGroup(ActivityType.MONTH_CARD);
        // Card 6: 29 days left, not taken today, a price of 100.
        MsgDispatcher.Dispatch(6254, ActivityTests.Body((byte)6, (short)29, (byte)0, 100));
        Assert.True(page.GetBtn.activeSelf);
        // Taking them: the server answers the card taken today.
        server = new GameServer("6253 6254 b:6 s:28 b:1 i:100");
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        UICamera.Notify(page.GetBtn, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => page.EndBtn.activeSelf, 200));
        Assert.False(page.GetBtn.activeSelf);
        Assert.Equal("28", page.dayLabel.text);
        // Renewing: refused with 28 days left (tip 5809), bought through the store's billing with 5.
        GameManager.IsChongZhi = false;
        UICamera.Notify(page.RurchaseBtn, "OnClick", null);
        // With 28 days left the renewal is refused with a FloatTip and no billing. After a reply
        // puts the card at 5 days, the same press starts billing.
        Assert.False(GameManager.IsChongZhi);
        Assert.Equal("The month card can be renewed when 5 days or fewer are left", UnityEngine.Object.FindObjectOfType<FloatTip>().contentLabel.text);
        MsgDispatcher.Dispatch(6254, ActivityTests.Body((byte)6, (short)5, (byte)1, 100));
        UICamera.Notify(page.RurchaseBtn, "OnClick", null);
        Assert.True(GameManager.IsChongZhi);
        GameManager.IsChongZhi = false;
    }

    [Fact]
    public void TheItemAndWeekCardsAreTakenOnceAndTheWeekCardIsBoughtThroughBilling()
    {
        StartTests.InGame();
        ActivityTests.Loaded();
        GameManager.GetInstance().StartCoroutine(ActivityTests.Activities().ShowActivityPanel(ActivityController.ActivityPanelType.ZCG, ActivityType.NULL));
        Assert.True(StartTests.RunUntil(() => ActivityPanel.GetInstance() != null, 50));
        ActivityPanel panel = ActivityPanel.GetInstance();
        MsgDispatcher.Dispatch(5662, ActivityTests.Body((byte)2, (byte)ActivityType.WEEK_ITEM_CARD, (byte)ActivityType.Diamond_Weekly_Cared));
        Assert.True(StartTests.RunUntil(() => panel.openItemListPool.GetItemList().Count == 2, 50));
        panel.OnClickActivity(panel.openItemListPool.GetItemList()[0]);
        DaojuYuekaItemGroup items = (DaojuYuekaItemGroup)panel.GetActivityItemGroup(ActivityType.WEEK_ITEM_CARD);
        // The item week card: 3 days left, not taken; the diamond week card: 5 days left, not taken. A take answers taken.
        server = new GameServer("connect 6256 b:70 s:3 b:0 b:2 f:8 b:1 b:1 s:1 i:20\n6255 6256 b:70 s:2 b:1 b:2 f:8 b:1 b:1 s:1 i:20\n" +
            "connect 6254 b:100 s:5 b:0 i:50\n6253 6254 b:100 s:4 b:1 i:50");
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => items.labButton.text == "Claim", 200));
        UICamera.Notify(items.buttonClaim.gameObject, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => items.labButton.text == "Claimed", 200));
        // After a claim the button's collider is turned off, so it can no longer be pressed.
        Assert.False(items.buttonClaim.GetComponent<BoxCollider>().enabled);

        panel.OnClickActivity(panel.openItemListPool.GetItemList()[1]);
        WeelyCaredItemGroup week = (WeelyCaredItemGroup)panel.GetActivityItemGroup(ActivityType.Diamond_Weekly_Cared);
        UICamera.Notify(week.GetBtn, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => week.EndBtn.activeSelf, 200));
        Assert.False(week.GetBtn.activeSelf);
        // 4 days left: renewed through the store's billing (which answers unpaid).
        GameManager.IsChongZhi = false;
        // With 4 days left the week card renews through billing at once, which sets IsChongZhi.
        UICamera.Notify(week.RurchaseBtn, "OnClick", null);
        Assert.True(GameManager.IsChongZhi);
        GameManager.IsChongZhi = false;
    }
}
