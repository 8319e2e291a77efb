/// <summary>
/// Starts at 1, so the default 0 matches no state.
/// </summary>
public enum GuildTechnologyState
{
    Normal = 1, //未开发
    Closed = 2 //未解锁
}
