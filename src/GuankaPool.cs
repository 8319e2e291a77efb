/*
 * Reads the Data/guanka table through XmlHelper into static storage: a dictionary by id for
 * lookups and a list in row order for GetAll. Read clears both first, so ReRead rebuilds them. A
 * repeated id keeps the later row in the dictionary but appears twice in the list. The enemy
 * helpers parse a row's id strings with GuankaInfo.ParseIds and return an empty list for an
 * unknown stage id.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The stage table, by id, in table order.
/// </summary>
public class GuankaPool : IDatabase
{
    private static GuankaPool instance;
    private static Dictionary<int, GuankaInfo> table = new Dictionary<int, GuankaInfo>();
    private static List<GuankaInfo> ordered = new List<GuankaInfo>();

    public GuankaPool()
    {
        instance = this;
    }

    public static GuankaPool GetInstance()
    {
        if (instance == null)
            instance = new GuankaPool();
        return instance;
    }

    public override IEnumerator Read()
    {
        table.Clear();
        ordered.Clear();
        GuankaInfo info = new GuankaInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/guanka"));
        foreach (object item in XmlHelper.GetInstance().alList)
        {
            info = (GuankaInfo)item;
            table[info.id] = info;
            ordered.Add(info);
        }
    }

    public override IEnumerator ReRead()
    {
        return Read();
    }

    public GuankaInfo GetGuankaInfo(int id)
    {
        GuankaInfo info;
        table.TryGetValue(id, out info);
        return info;
    }

    public List<GuankaInfo> GetAll()
    {
        // Returns the live list, so callers that modify it change the pool.
        return ordered;
    }

    public List<int> GetEnemyShip(int id)
    {
        GuankaInfo info = GetGuankaInfo(id);
        return info == null ? new List<int>() : GuankaInfo.ParseIds(info.enemyShips);
    }

    /// <summary>
    /// Team slot of each enemy ship; ships the row gives no slot get their index.
    /// </summary>
    public List<int> GetEnemyPos(int id)
    {
        List<int> pos = GetGuankaInfo(id) == null ? new List<int>() : GuankaInfo.ParseIds(GetGuankaInfo(id).enemyPos);
        int count = GetEnemyShip(id).Count;
        // Example: three enemy ships with enemyPos listing only 4 gives 4, 1, 2.
        for (int i = pos.Count; i < count; i++)
            pos.Add(i);
        return pos;
    }

    public List<int> GetEnemyCaptain(int id)
    {
        GuankaInfo info = GetGuankaInfo(id);
        return info == null ? new List<int>() : GuankaInfo.ParseIds(info.enemyCaptains);
    }
}
