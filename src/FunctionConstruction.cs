/// <summary>
/// A building with a screen of its own; its rows are in FunctionBuildingPool.
/// </summary>
public class FunctionConstruction : Construction
{
    public FunctionConstructionInfo GetInfo()
    {
        return infoId == 0 ? null : FunctionBuildingPool.GetInfo(infoId);
    }

    public override ConstructionInfo GetBuildingInfo()
    {
        return GetInfo();
    }
}
