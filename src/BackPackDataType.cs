/// <summary>
/// Clip means blueprint fragments.
/// </summary>
public enum BackPackDataType : byte
{
    Item = 1, //道具
    Resoure = 2, //资源
    Part = 3,
    Clip = 4, //设计图残片
}
