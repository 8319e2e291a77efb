/*
 * Checks the backpack panel, its sell and use tips and its box page. The backpack is filled by
 * dispatching messages straight to MsgDispatcher; where a request must be answered, a scripted
 * GameServer is started and the client connects to it as its gateway. Reply writes a message body
 * into one ByteBuffer, then wraps a copy of its bytes in a new buffer for the handler to read. The
 * helpers run in order: InGame, a wait for the item table, the backpack list as message 1702, and
 * only then is the panel opened from the start panel.
 */
using System;
using GameClientNet;
using Server;
using UnityEngine;
using Util;
using Xunit;

public class BackpackTests : IDisposable
{
    /// <summary>
    /// Answers for use (1703) and sell (1705), each followed by a 41012 message; the gold totals
    /// 2000 and 2200 are what the first test waits for after each.
    /// </summary>
    const string Script = "1703 1704 s:1001\n1703 41012 b:1 b:2 i:2000\n1705 1706 s:2001 s:2\n1705 41012 b:1 b:2 i:2200";
    GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        // server is null in tests that never start one.
        server?.Stop();
    }

    /// <summary>
    /// Tests read and set the backpack's data through the player's handler rather than through the
    /// panel.
    /// </summary>
    static BackpackController Bag() { return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack); }

    static ByteBuffer Reply(Action<ByteBuffer> write)
    {
        ByteBuffer b = new ByteBuffer();
        write(b);
        return new ByteBuffer(b.ToBytes());
    }

    // In game with the item table loaded and the backpack the server sends: 3 gold chests, 5 steel plates.
    static void Filled()
    {
        StartTests.InGame();
        // The item table must hold item 2001 before the backpack message is dispatched, or its
        // entries cannot be named.
        Assert.True(StartTests.RunUntil(() => ItemPool.GetBackPackInfo(2001) != null));
        // A count of 2, then id and amount pairs: 1001 x3 (gold chest) and 2001 x5 (steel plate),
        // each a UInt16.
        MsgDispatcher.Dispatch(1702, Reply(b => { b.WriteUInt16(2); b.WriteUInt16(1001); b.WriteUInt16(3); b.WriteUInt16(2001); b.WriteUInt16(5); }));
    }

    static BackpackPanel Open()
    {
        // After the boot has shown the start panel, as a person opens it.
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is StartPanel));
        PanelManager.GetInstance().ShowPanel(Config.BackpackPanel);
        BackpackPanel panel = null;
        // panel is assigned in the condition so the wait both finds it and checks it is the
        // current panel.
        Assert.True(StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.BackpackPanel) as BackpackPanel) != null && PanelManager.GetInstance().GetCurrentPanel() == panel));
        return panel;
    }

    [Fact]
    public void ItemIsUsedAndTwoAreSoldThroughTheServer()
    {
        Filled();
        server = new GameServer(Script);
        server.Start();
        // The use and sell requests go to this connection; without it the count and gold never
        // change.
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        BackpackPanel panel = Open();
        Assert.Equal("Gold chest", panel.Label_Name.text);
        Assert.Equal("3", panel.Label_Count.text);

        UICamera.Notify(panel.Btn_Use, "OnClick", null);
        // Using one chest takes the count from 3 to 2 and the scripted reply sets gold to 2000.
        Assert.True(StartTests.RunUntil(() => panel.Label_Count.text == "2" && GameManager.GetInstance().GetPlayer().gold == 2000));
        Assert.True(StartTests.RunUntil(() => GameObject.Find("FloatIconTip") != null));
        Assert.Equal("Gold +1000", GameObject.Find("FloatIconTip").GetComponent<FloatIconTip>().contentLabel.text);

        // The second toggle selects the steel plates.
        UICamera.Notify(panel.ToggleList[1].gameObject, "OnClick", null);
        Assert.Equal("Steel plate", panel.Label_Name.text);
        UICamera.Notify(panel.Btn_Sale, "OnClick", null);
        SellItem sell = null;
        Assert.True(StartTests.RunUntil(() => (sell = UnityEngine.Object.FindObjectOfType<SellItem>()) != null));
        UICamera.Notify(sell.numLabel.gameObject, "OnClick", null);
        Assert.Equal("200", sell.label_til.text);
        UICamera.Notify(sell.transform.Find("BtnMax").gameObject, "OnClick", null);
        // Max gives all 5 plates at 100 each, so 500; three subtractions leave 2, so 200.
        Assert.Equal("5|500", sell.numLabel.text + "|" + sell.label_til.text);
        for (int i = 0; i < 3; i++) UICamera.Notify(sell.transform.Find("BtnSub").gameObject, "OnClick", null);
        Assert.Equal("200", sell.label_til.text);
        UICamera.Notify(sell.sellObj, "OnClick", null);
        // Selling 2 of 5 leaves 3, and gold goes to 2200.
        Assert.True(StartTests.RunUntil(() => panel.Label_Count.text == "3" && GameManager.GetInstance().GetPlayer().gold == 2200));
    }

    [Fact]
    public void TheSellCountStepsByOneOverALargeStack()
    {
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => ItemPool.GetBackPackInfo(2001) != null));
        MsgDispatcher.Dispatch(1702, Reply(b => { b.WriteUInt16(1); b.WriteUInt16(2001); b.WriteUInt16(25); }));
        BackpackPanel panel = Open();
        UICamera.Notify(panel.Btn_Sale, "OnClick", null);
        SellItem sell = null;
        Assert.True(StartTests.RunUntil(() => (sell = UnityEngine.Object.FindObjectOfType<SellItem>()) != null));
        UICamera.Notify(sell.transform.Find("BtnMax").gameObject, "OnClick", null);
        // From a 25 stack, max then one subtraction must give 24, a single step.
        UICamera.Notify(sell.transform.Find("BtnSub").gameObject, "OnClick", null);
        Assert.Equal("24", sell.numLabel.text);
    }

    // 3 gold chests, 2 gold boxes, the gold key and a silver box (its key not held), at the level boxes open.
    static void WithBoxes()
    {
        StartTests.InGame();
        Assert.True(StartTests.RunUntil(() => ItemPool.GetBackPackInfo(1513) != null));
        // Four pairs: 1001 x3, 1503 x2, 1513 x1, 1502 x1, as named in the comment above.
        MsgDispatcher.Dispatch(1702, Reply(b => { b.WriteUInt16(4); foreach (int n in new[] { 1001, 3, 1503, 2, 1513, 1, 1502, 1 }) b.WriteUInt16((ushort)n); }));
        // Level 16 is set because boxes open only from that level.
        GameManager.GetInstance().GetPlayer().level = 16;
    }

    static BoxItemGroup BoxPage(BackpackPanel panel, int item)
    {
        // Selecting a grid entry then pressing Use opens the box page for that entry.
        UICamera.Notify(panel.BackpackGrid.transform.GetChild(item).gameObject, "OnClick", null);
        UICamera.Notify(panel.Btn_Use, "OnClick", null);
        BoxItemGroup page = null;
        Assert.True(StartTests.RunUntil(() => (page = UnityEngine.Object.FindObjectOfType<BoxItemGroup>()) != null && page.gameObject.activeInHierarchy));
        return page;
    }

    static void Click(Component item, string button) { UICamera.Notify(item.transform.Find(button).gameObject, "OnClick", null); }

    [Fact]
    public void PickedBoxOpensWithItsKeyThroughTheServerAndListsItsRewards()
    {
        WithBoxes();
        server = new GameServer("5631 1702 s:3 s:1001 s:4 s:2001 s:3 s:1503 s:1\n5631 5632 b:1 b:1 b:2 s:2001 b:3 s:1001 b:1");
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        BackpackPanel panel = Open();
        // The third entry is the gold key, read off before the boxes are opened.
        UICamera.Notify(panel.BackpackGrid.transform.GetChild(2).gameObject, "OnClick", null);
        Assert.Equal("Gold key", panel.Label_Name.text);
        BoxItemGroup page = BoxPage(panel, 1);
        Assert.Equal("x2", page.goldBoxItem.labBoxCount.text);
        Assert.Equal("Open all", page.goldBoxItem.OpenLabel.text);

        Click(page.goldBoxItem, "BtnOpen");
        // Opening one box lists 2 rewards, uses the only key and leaves one box.
        Assert.True(StartTests.RunUntil(() => page.onlyBoxRewardGroup.grid.transform.childCount == 2 && page.goldBoxItem.labKeyCount.text == "x0"));
        Assert.Equal("x1", page.goldBoxItem.labBoxCount.text);
        Assert.Equal(new[] { "Steel plate x 3", "Gold chest x 1" }, Array.ConvertAll(page.onlyBoxRewardGroup.GetComponentsInChildren<BoxRewardItem>(), r => r.labCount.text));
        Click(page.boxRewardObj.transform, "BtnCloseReward");
        Assert.False(page.boxRewardObj.activeSelf);

        // Closed while the opening plays (the engine stops a hidden object's animation): nothing shows after it.
        Animation opening = page.boxRewardObj.GetComponent<Animation>();
        // A clip of length 1 gives the reward view something to play, so the dispatch below leaves
        // it playing.
        opening.AddClip(new AnimationClip { name = "open", length = 1 }, "open");
        // A 5632 reply dispatched directly, with no request, reopens the reward view.
        MsgDispatcher.Dispatch(5632, Reply(b => { foreach (int n in new[] { 1, 1, 2 }) b.WriteByte((byte)n); b.WriteUInt16(2001); b.WriteByte(3); b.WriteUInt16(1001); b.WriteByte(1); }));
        Assert.True(opening.isPlaying);
        Click(page.boxRewardObj.transform, "BtnCloseReward");
        opening.Stop();
        // Five frames later the reward grid must still be hidden.
        StartTests.RunUntil(() => false, 5);
        Assert.False(page.onlyBoxRewardGroup.gameObject.activeSelf);
    }

    [Fact]
    public void BoxOpensFromLevelSixteenAndWithoutItsKeyOffersTheShop()
    {
        WithBoxes();
        BoxItemGroup page = BoxPage(Open(), 3);
        Click(page.silverBoxItem, "BtnOpen");
        // The silver box's key is not held, so opening it asks to go to the shop.
        Assert.Equal("You need a key to open this box. Get one in the shop?", GameObject.Find("ConfirmTip").transform.Find("content").GetComponent<UILabel>().text);
        // At level 15 Open all is refused with the level tip and both gold boxes stay.
        GameManager.GetInstance().GetPlayer().level = 15;
        Click(page.goldBoxItem, "BtnOpenAll");
        Assert.Equal("Boxes open at level 16", UnityEngine.Object.FindObjectOfType<FloatTip>().contentLabel.text);
        Assert.Equal("x2", page.goldBoxItem.labBoxCount.text);
        // The offer's OK opens the shop with its goods.
        server = new GameServer("11901 11902 b:4 t:Guild b:12 b:0 b:9 i:20 b:1 b:1 i:101 i:1");
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Assert.True(StartTests.RunUntil(() => NetManager.GetInstance().Connected));
        // OK on the offer opens the shop, whose goods come from this server's reply.
        Click(GameObject.Find("ConfirmTip").transform, "BtnOk");
        Assert.True(StartTests.RunUntil(() => GameObject.Find("ShopNewPanel")?.GetComponentInChildren<ShopGoodsItem>()?.labName.text == "Repair Kit"));
    }

    [Fact]
    public void CurrencyChangeShowsAtOnceInTheOpenPanel()
    {
        Filled();
        BackpackPanel panel = Open();
        // Currency type bytes then the amount; the open panel's gold label must change without
        // reopening.
        MsgDispatcher.Dispatch(41012, Reply(b => { b.WriteByte(1); b.WriteByte(2); b.WriteInt32(2200); }));
        Assert.Equal("2200", panel.label_Gold.text);
    }

    [Fact]
    public void SellCountStopsAtTheStackAndSellingItAllRemovesTheItem()
    {
        Filled();
        Open();
        // Selects the gold chests and opens the sell tip directly, without the panel's buttons.
        Bag().CurData = Bag().GetData(1001);
        TipManager.GetInstance().ShowSellAndUsePropTip(true, false, 0);
        SellItem sell = UnityEngine.Object.FindObjectOfType<SellItem>();
        // Five additions from the start stop at 3, the size of the stack.
        for (int i = 0; i < 5; i++)
        {
            sell.AddNum();
        }
        Assert.Equal("3", sell.numLabel.text);
        // A sell reply for 1001 removes the item and clears the current selection.
        MsgDispatcher.Dispatch(1706, Reply(b => { b.WriteInt16(1001); b.WriteInt16(4); }));
        Assert.Null(Bag().GetData(1001));
        Assert.Null(Bag().CurData);
    }

    [Fact]
    public void UsingTheLastOneRemovesItAndAnItemNotHeldIsIgnored()
    {
        Filled();
        BackpackPanel panel = Open();
        // Three use replies use up the three chests: the entry goes, the item list is empty and
        // Use hides.
        for (int i = 0; i < 3; i++)
        {
            MsgDispatcher.Dispatch(1704, Reply(b => b.WriteInt16(1001)));
        }
        Assert.Null(Bag().GetData(1001));
        Assert.Empty(Bag().GetItemList(BackPackDataType.Item));
        Assert.False(panel.Btn_Use.activeSelf);
        // A fourth reply names an item no longer held; nothing changes and the plates stay at 5.
        MsgDispatcher.Dispatch(1704, Reply(b => b.WriteInt16(1001)));
        Assert.Equal(5, Bag().GetData(2001).num);
    }
}
