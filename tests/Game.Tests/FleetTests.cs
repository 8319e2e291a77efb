using System.Collections.Generic;
using Util;
using Xunit;

public class FleetTests
{
    static ByteBuffer Body(System.Action<ByteBuffer> write)
    {
        ByteBuffer b = new ByteBuffer();
        write(b);
        return new ByteBuffer(b.ToBytes());
    }

    // In game once the boot has read the tables, so the handlers start from them.
    static Player FleetGame()
    {
        StartTests.Boot();
        StartTests.RunUntil(() => ShipBookPool.GetShipBookInfo(2) != null && ItemPool.GetBackPackInfo(20001) != null);
        Player player = GameManager.GetInstance().NewPlayer();
        player.InitHandlers();
        return player;
    }

    // 4002: count, then per ship: type, captain, durability, units, gunner and seaman cabins, reform, souls; then two counters.
    static void Ship(ByteBuffer b, ushort type, ushort durability)
    {
        b.WriteUInt16(type); b.WriteInt32(0); b.WriteUInt16(durability);
        b.WriteByte(0); b.WriteByte(0); b.WriteByte(0); b.WriteInt32(0); b.WriteByte(0);
    }

    [Fact]
    public void ShipListFromTheServerFillsTheFleetAndARepeatReplacesIt()
    {
        Player player = FleetGame();
        for (int i = 0; i < 2; i++)
            MsgDispatcher.Dispatch(4002, Body(b => { b.WriteByte(2); Ship(b, 10003, 90); Ship(b, 10004, 40); b.WriteByte(1); b.WriteByte(0); }));

        WarshipController wc = (WarshipController)player.GetHandler(HandlerType.WARSHIP);
        Assert.Equal(new[] { "Vanguard", "Swift" }, wc.GetWarshipList(false).ConvertAll(w => w.shipName).ToArray());
        Assert.Equal(40, wc.GetWarship(10004).GetDurability());
        Assert.Equal(1, ((ShipHouseController)player.GetHandler(HandlerType.ShipHouse)).RuningCount);
    }

    [Fact]
    public void ArtBookLightsOnlyTheEntriesTheServerNames()
    {
        Player player = FleetGame();
        ArtBookController book = (ArtBookController)player.GetHandler(HandlerType.ArtBook);

        MsgDispatcher.Dispatch(7106, Body(b => { b.WriteByte(1); b.WriteByte(1); b.WriteUInt16(1); b.WriteUInt16(1); }));

        Assert.Equal(2, book.GetShipBookDataList().Count);
        Assert.Equal(new List<ushort> { 1 }, book.GetLightShipBookList().ConvertAll(d => d.infoId));
        Assert.Equal(10, book.GetFightProperty().atk);
    }

    [Fact]
    public void DrawingABlueprintAddsThePrizeAndShowsTheResult()
    {
        Player player = FleetGame();
        ShipFactoryController factory = (ShipFactoryController)player.GetHandler(HandlerType.ShipFactory);
        MsgDispatcher.Dispatch(11718, Body(b => { b.WriteByte(1); b.WriteByte(1); b.WriteByte(1); b.WriteUInt16(50); b.WriteUInt16(450); b.WriteByte(1); }));
        PanelManager.GetInstance().ShowPanel(Config.DrawBlueMapPanel);
        DrawBlueMapPanel panel = null;
        StartTests.RunUntil(() => (panel = PanelManager.GetInstance().GetPanel(Config.DrawBlueMapPanel) as DrawBlueMapPanel) != null);
        panel.ShowDrawMapDetail(factory.GetDrawBlueMapDataList()[0]);

        MsgDispatcher.Dispatch(11720, Body(b => { b.WriteByte(1); b.WriteByte(0); b.WriteByte(0); b.WriteByte(1); b.WriteUInt16(20001); b.WriteInt32(2); }));

        Assert.Equal(2, ((BackpackController)player.GetHandler(HandlerType.Backpack)).GetData(20001).num);
        Assert.Equal(0, factory.GetDrawBlueMapDataList()[0].freeTime);
        Assert.Equal("Vanguard blueprint x2", panel.labResult.text);
        Assert.Equal("50", panel.labCost.text);
    }
}
