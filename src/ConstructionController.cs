/*
 * Keeps one Construction per building id and hands it to the server callbacks and the island
 * views. Init rebuilds the map with an entry for every BuildingType value, so later calls to
 * GetOrCreate only create entries for ids outside the enum. Types from GOLDMINE to
 * PRECISIONPARTMINE become AbsMineConstruction and all others become FunctionConstruction.
 * Building data, level-up start and level-up finish all go through GetOrCreate, and both level-up
 * callbacks refresh the current panel afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home-base buildings by id (the id is the BuildingType); every type exists from the start,
/// closed, until the server's list opens it.
/// </summary>
public class ConstructionController : IHandler
{
    private Player player;
    /// <summary>
    /// The key is the int value of the BuildingType, so GetBuilding(id) and GetOrCreate((int)type)
    /// reach the same entry.
    /// </summary>
    private Dictionary<int, Construction> buildingDic = new Dictionary<int, Construction>();
    // The buildings in the order of the island's views (BuildViewManager fills it).
    public List<Construction> BuildingList = new List<Construction>();

    public HandlerType GetHanderType()
    {
        return HandlerType.BUILDING;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
        // Clearing first means a second Init replaces every Construction with a new object instead
        // of keeping the old state.
        buildingDic.Clear();
        foreach (BuildingType type in System.Enum.GetValues(typeof(BuildingType)))
        {
            GetOrCreate((int)type);
        }
    }

    public bool IsEnd()
    {
        return true;
    }

    public static bool IsMine(BuildingType type)
    {
        // This relies on enum order: any value declared between the two bounds counts as a mine.
        return type >= BuildingType.GOLDMINE && type <= BuildingType.PRECISIONPARTMINE;
    }

    public Construction GetOrCreate(int id)
    {
        Construction building;
        // A new object is built only when the id is missing, so repeated calls return the same
        // instance.
        if (!buildingDic.TryGetValue(id, out building))
        {
            BuildingType type = (BuildingType)id;
            building = IsMine(type) ? (Construction)new AbsMineConstruction() : new FunctionConstruction();
            building.id = id;
            building.setBuildingType(type);
            buildingDic.Add(id, building);
        }
        return building;
    }

    public Construction GetBuilding(int id)
    {
        Construction building;
        buildingDic.TryGetValue(id, out building);
        return building;
    }

    public Construction GetBuildingFromID(int id)
    {
        return GetBuilding(id);
    }

    public BuildView GetBuildView(BuildingType type)
    {
        BuildViewManager manager = BuildViewManager.GetInstance();
        return manager != null ? manager.GetBuildView(type) : null;
    }

    public string GetName(byte id)
    {
        Construction building = GetBuilding(id);
        ConstructionInfo info = building != null ? building.GetBuildingInfo() : null;
        // Falls back to the enum member's name; for an id that is not defined in BuildingType,
        // Enum.ToString gives the number itself.
        return info != null ? info.name : ((BuildingType)id).ToString();
    }

    /// <summary>
    /// Opens a building that just unlocked and returns its view on the island.
    /// </summary>
    public GameObject OpenBuilding(BuildingType type)
    {
        Construction building = GetOrCreate((int)type);
        // Only CLOSED moves to OPENED; any other state is left as it is.
        if (building.GetBuildingState() == BuildingState.CLOSED)
            building.SetBuildingState(BuildingState.OPENED);
        BuildView view = GetBuildView(type);
        // Returns null when there is no BuildViewManager instance or no view for the type.
        return view != null ? view.gameObject : null;
    }

    public void OnBuildingData(int id, Util.ByteBuffer buffer)
    {
        GetOrCreate(id).ReadData(buffer);
    }

    public void OnLevelUpStart(int id, int infoId, float seconds)
    {
        Construction building = GetOrCreate(id);
        // infoId is set before StarLevelUp so the level-up starts from the new info id.
        building.infoId = infoId;
        building.StarLevelUp(seconds);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnLevelUpFinish(int id, int newInfoId)
    {
        GetOrCreate(id).upLevel(newInfoId);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
