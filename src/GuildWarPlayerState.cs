/// <summary>
/// Normal = 0 is the default.
/// </summary>
public enum GuildWarPlayerState : byte
{
    Normal = 0,//普通 
    Fighting =1,//战斗中
    Dead=2,//已死亡 
}
