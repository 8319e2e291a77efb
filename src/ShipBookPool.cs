/*
 * Builds a static table of ship book entries from "Data/atlas", keyed by id. They are loaded
 * through the helper's relation loader, which receives a FightPropertyTable and the name
 * "SetFightProperty" along with the row template. Lookups return null for unknown ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
public class ShipBookPool : IDatabase
{
    static Dictionary<ushort, ShipBookInfo> shipBookTable = new Dictionary<ushort, ShipBookInfo>();

    public override IEnumerator Read()
    {
        shipBookTable.Clear();

        ShipBookInfo info = new ShipBookInfo();
        FightPropertyTable fightProperty = new FightPropertyTable();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getRelationContents(info, fightProperty, "SetFightProperty", "Data/atlas"));
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (object tmpObj in datas)
        {
            info = (ShipBookInfo)tmpObj;
            shipBookTable.Add(info.id, info);
        }
    }

    /// <summary>
    /// Read is awaited, so callers resume after the table is refilled.
    /// </summary>
    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ShipBookInfo GetShipBookInfo(ushort id)
    {
        if (shipBookTable.ContainsKey(id))
        {
            return shipBookTable[id];
        }

        return null;
    }

    /// <summary>
    /// Returns the live static dictionary, not a copy. Changes a caller makes are seen by
    /// GetShipBookInfo, and the next Read clears it.
    /// </summary>
    public static Dictionary<ushort, ShipBookInfo> GetShipBookTable()
    {
        return shipBookTable;
    }
}
