using System.Collections.Generic;

/// <summary>
/// A row of Data/climbingRobot: a tower robot and its ships ("101$102" in robotShipIds).
/// </summary>
public class ClimbingTowerInfo
{
    public ushort robotId;
    public string robotShipIds = string.Empty;
    public List<ushort> shipIdList = new List<ushort>();

    public void AddShipId(ushort id)
    {
        shipIdList.Add(id);
    }
}
