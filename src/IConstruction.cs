/*
 * Contract for a building that has a type and info id, levels up, loads its state from a
 * ByteBuffer, holds IConstruction components, looks one up by id and reports a count.
 */
using Util;

public interface IConstruction
{
    void upLevel(int buildingId);
    void setBuildingType(BuildingType buildingType);
    BuildingType getBuildingType();
    void SetComponent(IConstruction building);
    void setBuildingInfo(BuildingType buildingType, int buildingInfoId);
    void StarLevelUp(float C_time = 0);
    void ReadData(ByteBuffer buffer);
    Construction GetOneBuilding(int id);
    ConstructionInfo GetBuildingInfo();
    BuildingState GetBuildingState();
    int GetBuildCount();
}
