/// <summary>
/// Ally is the allied side and Axis the axis side.
/// </summary>
public enum InGroupType
{
    Ally=1,// 同盟国 
    Axis=2,//轴心国 



}
