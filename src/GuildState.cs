/// <summary>
/// No explicit values: Full is 0.
/// </summary>
public enum GuildState
{
    Full,//人数已经满了 ,
    NoApply,//未申请 ,
    HasApply,//已申请 
}
