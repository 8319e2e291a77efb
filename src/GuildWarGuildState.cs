/// <summary>
/// Normal = 0 is the default.
/// </summary>
public enum GuildWarGuildState
{
    Normal = 0,//普通 
    Dead= 1,//死亡 
}
