using UnityEngine;

/// <summary>
/// The name and level shown over the building the player tapped.
/// </summary>
public class BuildingItem : MonoBehaviour, IItemValue
{
    public UILabel labName;
    public UILabel labLevel;
    private Construction building;

    public void SetItemValue(object item)
    {
        building = (Construction)item;
        ConstructionInfo info = building != null ? building.GetBuildingInfo() : null;
        labName.text = info != null ? info.name : string.Empty;
        labLevel.text = info != null ? "Lv." + info.level : string.Empty;
    }

    public object GetItemValue()
    {
        return building;
    }
}
