/// <summary>
/// Starts at 1, so the default 0 matches no state.
/// </summary>
public enum BuildingState
{
    CLOSED = 1,//关闭
    OPENED = 2,//开启
    UPLEVELING = 3,//升级中
}
