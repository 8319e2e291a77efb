using System.Collections.Generic;

/// <summary>
/// One row of Data/warshipGhost: a warship soul at one level (id = ghostId * 100 + level), the
/// property it adds and what reaching it costs. needItems is "itemId$num;itemId$num".
/// </summary>
public class WarShipSoulInfo
{
    public int id;
    public int ghostId;
    public int level;
    public string name = "";
    public byte propertyId;
    public int propertyValue;
    public string needItems = "";

    private Dictionary<int, int> needItemDic = new Dictionary<int, int>();

    public static int GetId(int ghostId, int level)
    {
        return ghostId * 100 + level;
    }

    public void SetNeedItemList()
    {
        needItemDic.Clear();
        foreach (string pair in needItems.Split(';'))
        {
            string[] s = pair.Split('$');
            if (s.Length > 1)
            {
                needItemDic[int.Parse(s[0])] = int.Parse(s[1]);
            }
        }
    }

    public Dictionary<int, int> GetNeedItemList()
    {
        return needItemDic;
    }
}
