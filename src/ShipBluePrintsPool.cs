/*
 * Keeps blueprint rows from "Data/blueprint" in a static table keyed by id. It answers three
 * queries: one row by id, the ids whose ingroup equals a given school, or every id. ReRead clears
 * the table and waits for Read to refill it.
 */
using System.Collections;
using System.Collections.Generic;


public class ShipBluePrintsPool : IDatabase
{
    static Dictionary<int, ShipBluePrintsInfo> dataTable = new Dictionary<int, ShipBluePrintsInfo>();

    public static ShipBluePrintsInfo GetBluePrintsInfo(int id)
    {
        if (dataTable.ContainsKey(id))
        {
            return dataTable[id];
        }

        return null;
    }

    /// <summary>
    /// Scans every row. The ids come back in dictionary enumeration order, and a school with no
    /// match gives an empty list rather than null.
    /// </summary>
    public static List<int> GetShipID(int school)
    {
        List<int> shipIDList = new List<int>();
        foreach (ShipBluePrintsInfo item in dataTable.Values)
        {
            if(school == item.ingroup)
            {
                shipIDList.Add(item.id);
            }
        }

        return shipIDList;
    }

    public static List<int> GetAllShipId()
    {
        List<int> shipIDList = new List<int>();
        foreach (ShipBluePrintsInfo item in dataTable.Values)
        {
            shipIDList.Add(item.id);
        }

        return shipIDList;
    }

    public override IEnumerator ReRead()
    {
        if (dataTable != null)
        {
            dataTable.Clear();
        }

        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public override IEnumerator Read()
    {
        dataTable.Clear();

        ShipBluePrintsInfo BluePrintsInfo = new ShipBluePrintsInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(BluePrintsInfo, "Data/blueprint"));
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (object tmpObj in datas)
        {
            BluePrintsInfo = (ShipBluePrintsInfo)tmpObj;
            // A repeated id makes Add throw, which leaves the table holding only the rows loaded
            // before it.
            dataTable.Add(BluePrintsInfo.id, BluePrintsInfo);
        }
    }

}
