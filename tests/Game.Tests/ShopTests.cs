/*
 * Tests the shop panel's guild tab: guild-point purchases, the refresh confirmation and the
 * pay-in-diamonds fallback, plus a refused buy and the price lookup. Script holds the scripted
 * server's replies for the guild shop. OpenGuildShop connects to that server, opens the panel on
 * the guild tab and waits until the player has 120 guild points and two goods are listed. The grid
 * lookup includes inactive goods, so Items keeps only the active ones on show.
 */
using System;
using System.Threading;
using GameClientNet;
using Server;
using UnityEngine;
using Util;
using Xunit;

public class ShopTests : IDisposable
{
    const string Script = "11901 41012 b:1 b:9 i:120\n"
        + "11901 11902 b:4 t:Guild b:12 b:0 b:9 i:20 b:2 b:1 i:101 i:1 b:2 i:102 i:1000\n"
        + "11903 11904 b:4 t:Guild b:18 b:1 b:9 i:20 b:1 b:1 i:101 i:5\n"
        + "11905 11906 b:4 b:1 b:1 b:9 i:70";
    GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        server?.Stop();
    }

    static Player P() { return GameManager.GetInstance().GetPlayer(); }

    static ShopNewPanel OpenGuildShop(string script, out GameServer server)
    {
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => ShopGoodsPool.GetMallGoodsInfo(101) != null));
        server = new GameServer(script);
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        PanelManager.GetInstance().ShowPanel(Config.ShopPanel);
        ShopNewPanel panel = null;
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.ShopPanel) as ShopNewPanel) != null && panel.gameObject.activeInHierarchy));
        // The refresh prompt starts hidden, which the refresh clicks in the first test rely on.
        Assert.False(panel.refreshTips.activeSelf);
        UICamera.Notify(panel.tabGuild, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => P().guildPoint == 120 && Items(panel).Length == 2));
        return panel;
    }

    static ShopGoodsItem[] Items(ShopNewPanel panel)
    {
        return Array.FindAll(panel.itemGrid.GetComponentsInChildren<ShopGoodsItem>(true), i => i.gameObject.activeSelf);
    }

    [Fact]
    public void GuildTabListsGoodsAndABuyPaysGuildPointsAndCreditsTheItem()
    {
        ShopNewPanel panel = OpenGuildShop(Script, out server);
        Assert.Equal("Repair Kit", Items(panel)[0].labName.text);
        Assert.Equal("50", Items(panel)[0].labPrice.text);
        // Buying the Repair Kit for 50 points takes guild points from 120 to 70 and puts one item
        // 101 in the backpack. It also drops the kit from the list, leaving the Gold Chest first.
        UICamera.Notify(Items(panel)[0].buyButtonObj, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => Items(panel).Length == 1));
        Assert.Equal(70, P().guildPoint);
        Assert.Equal(1, ((BackpackController)P().GetHandler(HandlerType.Backpack)).GetData(101).num);
        Assert.Equal("Repair Kit", ((BackpackController)P().GetHandler(HandlerType.Backpack)).GetData(101).GetInfo().name);
        Assert.Equal("Gold Chest", Items(panel)[0].labName.text);

        // The refresh asks first: cancelled, then confirmed.
        UICamera.Notify(panel.refreshObj, "OnClick", null);
        // Cancel hides the prompt, and a second refresh click shows it again. Clicking the prompt
        // itself confirms: the refreshed good then reads x5 at 200, with the next refresh at
        // 18:00.
        UICamera.Notify(panel.refreshTips.transform.Find("BtnCancel").gameObject, "OnClick", null);
        Assert.False(panel.refreshTips.activeSelf);
        UICamera.Notify(panel.refreshObj, "OnClick", null);
        Assert.True(panel.refreshTips.activeSelf);
        UICamera.Notify(panel.refreshTips, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => Items(panel)[0].labGoodsCount.text == "x5"));
        Assert.Equal("200", Items(panel)[0].labPrice.text);
        Assert.Equal("18:00", panel.nextRefreshTime.text);
    }

    [Fact]
    public void TooFewPointsSendNothingAndOpenThePayInDiamondsTip()
    {
        ShopNewPanel panel = OpenGuildShop(Script, out server);
        // Guild points are cut to 60 before buying the second good. The frames stepped with short
        // sleeps give any reply time to arrive. The list and the points are unchanged, so nothing
        // was bought, and the pay-in-diamonds tip shows 20.
        P().guildPoint = 60;
        UICamera.Notify(Items(panel)[1].buyButtonObj, "OnClick", null);
        for (int i = 0; i < 30; i++) { EngineLoop.Step(); Thread.Sleep(2); }
        Assert.Equal(2, Items(panel).Length);
        Assert.Equal(60, P().guildPoint);
        CurrencyToDimTip tip = TipManager.GetInstance().panelObj.GetComponentInChildren<CurrencyToDimTip>();
        Assert.Equal("20", tip.dimLabel.text);
    }

    // A currency good shows on the top bar as soon as it is credited.
    [Fact]
    public void ABoughtGoldChestShowsOnTheTopBar()
    {
        // Only the last scripted reply is swapped, and with it the bought Gold Chest credits 1000
        // gold, which the top bar shows at once.
        ShopNewPanel panel = OpenGuildShop(Script.Replace("b:4 b:1 b:1 b:9 i:70", "b:4 b:2 b:1 b:9 i:0"), out server);
        Assert.Equal("0", PlayerTitle.GetInstance().labGold.text);
        UICamera.Notify(Items(panel)[1].buyButtonObj, "OnClick", null);
        Assert.True(StartTests.RunUntil(() => Items(panel).Length == 1));
        Assert.Equal("1000", PlayerTitle.GetInstance().labGold.text);
    }

    [Fact]
    public void ARefusedBuyKeepsTheGoodsAndTheServersAmount()
    {
        StartTests.InGame();
        ShopNewController shops = (ShopNewController)P().GetHandler(HandlerType.ShopNew);
        ShopNew shop = shops.GetShop(ShopType.Captain);
        shop.Shop_GoodsList.Add(new ShopGoodsForPlayer() { Pos = 1, id = 201, goodsNum = 1 });
        ByteBuffer b = new ByteBuffer();
        // A buy reply for the Captain shop is dispatched directly. The single good stays listed,
        // and captain points take the 15 the reply carries.
        b.WriteByte(3); b.WriteByte(1); b.WriteByte(0); b.WriteByte(10); b.WriteInt32(15);
        MsgDispatcher.Dispatch(ShopAction.MSG_BUY_GOODS_RESP, new ByteBuffer(b.ToBytes()));
        Assert.Single(shops.GetShop(ShopType.Captain).Shop_GoodsList);
        Assert.Equal(15, P().captainPoint);
    }

    [Fact]
    public void APriceIsTheOneAtTheCountsPositionInTheGoodsCurrency()
    {
        // The price is the currency amount at the index where goodsNum sits in GoodsNum_List: 5 is
        // at index 1, so the price is 200. Currency type 10 reads as captain points. A count of 3
        // is not in the list, so the price is 0.
        MallGoodsInfo info = new MallGoodsInfo() { currencyType = 10 };
        info.GoodsNum_List.AddRange(new[] { 1, 5 });
        info.CurrencyNum_list.AddRange(new[] { 50, 200 });
        Currency price = new ShopGoodsForPlayer() { goodsNum = 5, shopGoodInfo = info }.GetPrice();
        Assert.Equal(Currency.CURRENCY_TYPE.CAPTAIN_POINT, price.type);
        Assert.Equal(200, price.restAmount);
        Assert.Equal(0, new ShopGoodsForPlayer() { goodsNum = 3, shopGoodInfo = info }.GetPrice().restAmount);
    }
}
