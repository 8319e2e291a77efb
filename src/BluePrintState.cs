/// <summary>
/// The values follow the blueprint's progress from not developed to owned.
/// </summary>
public enum BluePrintState
{
    NODEVELOP = 1, //未开发
    CANDEVELOP = 2, //可开发
    DEVELOPING = 3, //开发中
    DEVELOPED = 4,// 已开发
    HAVE = 5, //已拥有
}
