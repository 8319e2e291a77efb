using System.Collections.Generic;

/// <summary>
/// One row of Data/guanka: a stage, the scene it belongs to, its sea and sky, and its enemy fleet
/// ("id$id$..." lists of ship ids, their team slots and their captains' info ids).
/// </summary>
public class GuankaInfo
{
    public int id;
    public string name;
    public int sceneId;
    public bool isBoss;
    public string skyBox = "sky_01";
    public string waterName = "water_01";
    public string enemyShips = "";
    public string enemyPos = "";
    public string enemyCaptains = "";
    public int captainExp;

    public bool IsBossStage
    {
        get { return isBoss; }
    }

    public static List<int> ParseIds(string text)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(text))
            return list;
        foreach (string s in text.Split('$'))
        {
            int v;
            if (int.TryParse(s, out v))
                list.Add(v);
        }
        return list;
    }
}
