/// <summary>
/// The difficulty rises with the value.
/// </summary>
public enum GuankaLevel
{
    Normal = 1,//普通
    Hard = 2,//困难
    VeryHard = 3,//非常困难
}
