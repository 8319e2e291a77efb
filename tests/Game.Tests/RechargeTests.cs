/*
 * Drives the recharge screen, the VIP view and the growth fund page end to end in a running game.
 * A local login server is scripted for each purchase, and server messages are injected through
 * MsgDispatcher. Game and Panel set a known baseline (a VIP level and 100 diamonds) and wait until
 * the tables and the panel are ready. Buy starts the login server, clicks a product and returns
 * the newest float tip. OrderCache, GameManager and PanelManager are singletons that outlive a
 * test, so APaidOrderWaitsForTheServerToCredit empties the order list it fills.
 */
using System.Collections.Generic;
using Server;
using UnityEngine;
using Xunit;

public class RechargeTests
{
    /// <summary>
    /// Waits until recharge entry 1 and VIP entry 1 are loaded, because the panel texts asserted
    /// later come from those tables. The 100 diamonds are the baseline the purchase tests compare
    /// against.
    /// </summary>
    static Player Game(int vip)
    {
        Player player = StartTests.InGame();
        StartTests.RunUntil(() => RechargePool.GetChongZhiInfo(1) != null && VipPool.GetInfo(1) != null);
        player.vipLevel = vip;
        player.Diamond = 100;
        return player;
    }

    /// <summary>
    /// Shows the panel, then waits up to 50 steps until it is the current panel and its VIP label
    /// is filled, which shows its content is built.
    /// </summary>
    static ChongZhiPanel Panel()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, true, false);
        ChongZhiPanel panel = null;
        StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetCurrentPanel() as ChongZhiPanel) != null && panel.labVip.text != string.Empty, 50);
        return panel;
    }

    /// <summary>
    /// Returns the text of the last FloatTip found, or null when none is on screen, so callers can
    /// poll until a tip appears.
    /// </summary>
    static string Tip()
    {
        FloatTip[] tips = Object.FindObjectsOfType<FloatTip>();
        return tips.Length > 0 ? tips[tips.Length - 1].contentLabel.text : null;
    }

    // Buys product `index` of the panel against a login server answering `script`; returns the tip shown.
    static string Buy(ChongZhiPanel panel, int index, string script)
    {
        LoginServer login = new LoginServer(script, 18080);
        login.Start();
        try
        {
            UICamera.Notify(panel.buyButtons[index], "OnClick", null);
            StartTests.RunUntil(() => Tip() != null);
            return Tip();
        }
        finally
        {
            // Stop sits in finally so the login server on port 18080 is shut even when the click
            // or the wait throws, which leaves the port free for the next Buy.
            login.Stop();
        }
    }

    [Fact]
    public void PanelListsTheProductsAndTheStoreAnswersUnpaid()
    {
        Player player = Game(0);
        ChongZhiPanel panel = Panel();
        Assert.Equal("60 Diamonds $1", panel.priceLabels[0].text);
        Assert.Equal("Week Card $2", panel.priceLabels[5].text);
        Assert.False(panel.buyButtons[6].activeSelf);
        // Button 1 is bought against a script that yields an order but no payment. The tip reports
        // it unpaid and the controller keeps indexid 2 for button 1. Diamonds, VIP level, the
        // recharge flag and the order cache stay as they were.
        Assert.Equal("The payment was not completed", Buy(panel, 1, "/order O-1"));
        Assert.Equal(2, ((ChongZhiController)player.GetHandler(HandlerType.ChongZhi)).indexid);
        Assert.Equal(100, player.Diamond);
        Assert.Equal(0, player.vipLevel);
        Assert.False(GameManager.IsChongZhi);
        Assert.Empty(OrderCache.GetInstance().orderList);
    }

    [Fact]
    public void WithoutAnOrderTheStoreIsNotAsked()
    {
        Player player = Game(0);
        // A script without an order ends in a data error before the store is asked, so no order id
        // is recorded.
        Assert.Equal("Data error, please try again", Buy(Panel(), 0, "/other x"));
        Assert.Equal(string.Empty, ((ChongZhiController)player.GetHandler(HandlerType.ChongZhi)).orderId);
        Assert.False(GameManager.IsChongZhi);
    }

    [Fact]
    public void APaidOrderWaitsForTheServerToCredit()
    {
        Player player = Game(0);
        // The cache is loaded for this player before OnPurchase adds the paid order O-2 to it. No
        // tip shows, and diamonds stay at 100 until message 41012 arrives, after which the balance
        // reads 160.
        OrderCache.GetInstance().LoadOrderList((int)player.id);
        ((ChongZhiController)player.GetHandler(HandlerType.ChongZhi)).OnPurchase("gem60", "O-2", true);
        Assert.Contains("O-2", OrderCache.GetInstance().orderList);
        Assert.Null(Tip());
        Assert.Equal(100, player.Diamond);
        MsgDispatcher.Dispatch(41012, ActivityTests.Body((byte)1, (byte)1, 160));
        Assert.Equal(160, player.Diamond);
        // OrderCache is a singleton, so the order is removed here to keep it out of the other
        // tests.
        OrderCache.GetInstance().orderList.Clear();
    }

    [Fact]
    public void VipViewShowsTheLevelItsBenefitsAndTheNextThreshold()
    {
        Game(0);
        ChongZhiPanel panel = Panel();
        // Message 41014 sets the VIP data the view reads. Clicking btnVip swaps in the VIP view,
        // which shows level 3 with its benefits and the VIP4 threshold and hides the buy buttons.
        MsgDispatcher.Dispatch(41014, ActivityTests.Body((byte)10, 0, 3, 100, 60, 60));
        UICamera.Notify(panel.btnVip, "OnClick", null);
        Assert.Equal("VIP3", panel.labVip.text);
        Assert.Equal("15 energy purchases a day, 1 more arena challenge", panel.labVipDes.text);
        Assert.Equal("Recharge $500 in all for VIP4", panel.labNextVip.text);
        Assert.False(panel.buyButtons[0].activeSelf);
        // At level 4 the next-threshold label is empty after a redraw, and btnChongZhi swaps back
        // to the product view.
        GameManager.GetInstance().GetPlayer().vipLevel = 4;
        panel.ShowVipPanel();
        Assert.Equal(string.Empty, panel.labNextVip.text);
        UICamera.Notify(panel.btnChongZhi, "OnClick", null);
        Assert.True(panel.buyButtons[0].activeSelf);
    }

    static FundPanel FundPage()
    {
        // Opens the growth fund tab by running ShowActivityPanel as a coroutine on GameManager. It
        // then waits up to 50 steps for the activity panel before casting its fund group.
        GameManager.GetInstance().StartCoroutine(ActivityTests.Activities().ShowActivityPanel(ActivityController.ActivityPanelType.ZCG, ActivityType.GROWTH_FUND));
        Assert.True(StartTests.RunUntil(() => ActivityPanel.GetInstance() != null, 50));
        return (FundPanel)ActivityPanel.GetInstance().GetActivityItemGroup(ActivityType.GROWTH_FUND);
    }

    // Growth fund: bought or not, vip needed 2, price 1000; levels 5, 10, 20 paying 500, 800, 1200 diamonds.
    static void FundData(byte bought, byte claimable10)
    {
        MsgDispatcher.Dispatch(6252, ActivityTests.Body((byte)7, bought, (byte)2, 1000, (byte)3,
            (short)1, (byte)5, (byte)0, bought, (byte)1, (byte)1, (ushort)1, 500,
            (short)2, (byte)10, (byte)0, claimable10, (byte)1, (byte)1, (ushort)1, 800,
            (short)3, (byte)20, (byte)0, (byte)0, (byte)1, (byte)1, (ushort)1, 1200));
    }

    [Fact]
    public void FundBuyNeedsItsVipLevel()
    {
        Player player = Game(1);
        FundPanel fund = FundPage();
        FundData(0, 0);
        // Refresh follows every data or VIP change, because the asserts read the widgets as last
        // drawn. At VIP1, against the VIP2 needed, only the disabled buy button shows. The
        // pay-back figure is the sum of the level rewards: 500 + 800 + 1200 = 2500.
        fund.Refresh();
        Assert.False(fund.buyBtn.activeSelf);
        Assert.True(fund.disBuyBtn.activeSelf);
        Assert.Equal("Costs 1000 diamonds\nPays back 2500 diamonds", fund.needDimLabel.text);
        Assert.Equal("Needs VIP2", fund.needVipLabel.text);
        // Raising VIP to 2 enables buying. Once the data says the fund is bought, the bought mark
        // replaces the button.
        player.vipLevel = 2;
        fund.Refresh();
        Assert.True(fund.buyBtn.activeSelf);
        FundData(1, 1);
        fund.Refresh();
        Assert.True(fund.IsBuyObj.activeSelf);
        Assert.False(fund.buyBtn.activeSelf);
    }

    [Fact]
    public void AReachedFundLevelIsClaimedOnceAnUnreachedOneNever()
    {
        Game(2);
        FundPanel fund = FundPage();
        FundData(1, 1);
        fund.Refresh();
        // Level items come back in tree order: Lv.5, Lv.10, Lv.20. Lv.5 can be claimed, while
        // Lv.20 is not reached and shows its disabled mark.
        FundLevelItem[] levels = fund.GetComponentsInChildren<FundLevelItem>();
        Assert.Equal(new[] { "Lv.5", "Lv.10", "Lv.20" }, System.Array.ConvertAll(levels, l => l.labLevel.text));
        Assert.True(levels[0].claimBtn.activeSelf);
        Assert.False(levels[2].claimBtn.activeSelf);
        Assert.True(levels[2].disClaimObj.activeSelf);
        // Message 6258 for activity 7 and level id 1 marks Lv.5 claimed. Its claim button goes,
        // the claimed mark shows and its reward group is flagged as got, while Lv.20 stays
        // unclaimable.
        MsgDispatcher.Dispatch(6258, ActivityTests.Body((byte)7, (short)1));
        fund.Refresh();
        Assert.True(levels[0].claimedObj.activeSelf);
        Assert.False(levels[0].claimBtn.activeSelf);
        Assert.True(((RewardDataGroup)levels[0].GetItemValue()).isGet);
        Assert.False(((RewardDataGroup)levels[2].GetItemValue()).IsCanClaim);
    }

    // Recharge opens from the top bar's diamonds, the diamonds-short tip and the growth fund's page.
    [Fact]
    public void RechargeOpensFromTheTopBarTheDiamondsShortTipAndTheFund()
    {
        Player player = Game(0);
        PlayerTitle.GetInstance().ShowPlayerTitle();
        // Each entry point is a function, so its button is looked up only when reached, after the
        // previous recharge panel has closed. The second entry first tries to spend 200 diamonds
        // with only 100 held; this fails and raises the diamonds-short tip. Each pass closes the
        // panel and waits until it and TipPay are gone, so the next pass starts from a clear
        // screen.
        foreach (System.Func<GameObject> button in new System.Func<GameObject>[] {
            () => PlayerTitle.GetInstance().transform.Find("BtnRecharge").gameObject,
            () => {
                Assert.False(((CurrencyController)player.GetHandler(HandlerType.CURRENCY)).UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, 200));
                return TipPay.GetInstance().transform.Find("BtnToRecharge").gameObject;
            },
            () => FundPage().transform.Find("BtnChongZhi").gameObject })
        {
            UICamera.Notify(button(), "OnClick", null);
            Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is ChongZhiPanel, 50));
            UICamera.Notify(PanelManager.GetInstance().GetCurrentPanel().transform.Find("BtnClose").gameObject, "OnClick", null);
            Assert.True(StartTests.RunUntil(() => !(PanelManager.GetInstance().GetCurrentPanel() is ChongZhiPanel) && TipPay.GetInstance() == null, 50));
        }
    }
}
