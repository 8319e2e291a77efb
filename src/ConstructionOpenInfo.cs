/// <summary>
/// Row of Data/openSetting: a feature or building (id, also a BuildingType) and what opens it;
/// limitType 1 means the player level lv.
/// </summary>
public class ConstructionOpenInfo
{
    public int id;
    public byte limitType;
    public int lv;
    public string notice;
}
