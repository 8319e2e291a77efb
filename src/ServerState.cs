/// <summary>
/// The server load rises from 1 to 4; 5 is maintenance and 6 is not yet open.
/// </summary>
public enum ServerState : byte
{
    Xin = 1,//新服
    LiuChang = 2,//流畅 
    YongJi = 3,//拥挤 
    BaoMan = 4,//爆满
    WeiHu = 5,//维护
    NoOpen = 6 ,//未开服 
}
