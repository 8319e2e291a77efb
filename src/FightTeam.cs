using System.Collections.Generic;
using Util;

/// <summary>
/// A fleet met in a PvP contest (champion game, guild war): its owner's name, its ships and their
/// health on a 10000 scale, kept from fight to fight.
/// </summary>
public class FightTeam
{
    public class ShipHp
    {
        public int id;
        public int hp = 10000;
    }

    public string name = string.Empty;
    public List<ShipHp> shipList = new List<ShipHp>();
    public List<AbsWarship> fightShipList = new List<AbsWarship>();

    public ShipHp GetShip(int id)
    {
        return shipList.Find(s => s.id == id);
    }

    /// <summary>
    /// string name, byte count, then per ship: int32 warship id, int32 hp (of 10000).
    /// </summary>
    public void Read(ByteBuffer readBytes)
    {
        readBytes.ReadStringByInt16(out name);
        shipList.Clear();
        fightShipList.Clear();
        WarshipController wc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            ShipHp s = new ShipHp();
            readBytes.ReadInt32(out s.id);
            readBytes.ReadInt32(out s.hp);
            AbsWarship ship = wc.NewWarShip(s.id, null);
            if (ship == null)
                continue;
            ship.GetUnitCollection().InitDefaultUnit();
            shipList.Add(s);
            fightShipList.Add(ship);
        }
    }

    public void Write(ByteBuffer buffer)
    {
        buffer.WriteByte((byte)shipList.Count);
        foreach (ShipHp s in shipList)
        {
            buffer.WriteInt32(s.id);
            buffer.WriteInt32(s.hp);
        }
    }
}
