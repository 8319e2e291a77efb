/// <summary>
/// One row of Data/blueprint: the warship a blueprint builds (id is the warship info id), its
/// school group and what developing it needs.
/// </summary>
public class ShipBluePrintsInfo
{
    public int id;
    public int ingroup;
    public float devNeedTime;
    public int devNeedNavalPortLevel;
    public int needPrestige;
}
