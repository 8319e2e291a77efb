/// <summary>
/// Row of Data/functionBuilding: a building with a screen of its own (school, shop, ship house…).
/// </summary>
public class FunctionConstructionInfo : ConstructionInfo
{
}
