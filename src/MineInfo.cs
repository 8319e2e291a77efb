using System.Collections.Generic;

/// <summary>
/// One row of Data/mineBuilding: a mine at one level, and the buildings ("id$id") and their levels
/// ("lv$lv") it needs to level up; MinePool splits them into the two lists.
/// </summary>
public class MineInfo
{
    public int id;
    public int type;
    public int level;
    public string upLevelNeedTypeIds;
    public string upLevelNeedLevels;
    public List<int> NeedBuildingIDs = new List<int>();
    public List<int> NeedBuildingLv = new List<int>();
}
