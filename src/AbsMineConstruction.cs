/// <summary>
/// A resource mine; its rows are in MinePool.
/// </summary>
public class AbsMineConstruction : Construction
{
    private ConstructionInfo buildingInfo;

    public MineInfo GetInfo()
    {
        return infoId == 0 ? null : new MinePool().GetInfo(infoId);
    }

    /// <summary>
    /// The mine row seen as a building row (level and the buildings it needs).
    /// </summary>
    public override ConstructionInfo GetBuildingInfo()
    {
        MineInfo info = GetInfo();
        if (info == null)
            return null;
        if (buildingInfo == null || buildingInfo.id != info.id)
        {
            buildingInfo = new ConstructionInfo();
            buildingInfo.id = info.id;
            buildingInfo.type = (byte)info.type;
            buildingInfo.level = info.level;
            buildingInfo.name = getBuildingType().ToString();
            buildingInfo.upLevelNeedTypeIds = info.upLevelNeedTypeIds;
            buildingInfo.upLevelNeedLevels = info.upLevelNeedLevels;
            buildingInfo.NeedBuildingIDs = info.NeedBuildingIDs;
            buildingInfo.NeedBuildingLv = info.NeedBuildingLv;
        }
        return buildingInfo;
    }
}
