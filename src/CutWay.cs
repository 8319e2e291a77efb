/// <summary>
/// Force is a forced jump, Normal an ordinary one.
/// </summary>
public enum CutWay
{
    Normal = 1, //普通跳转
    Force = 2, //强制跳转
}
