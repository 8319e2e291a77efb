/// <summary>
/// Guild map states numbered 0 to 2, with Close = 0 as the default value.
/// </summary>
public enum GuildMapState
{
    Close = 0,
    Open = 1,
    CanBuild = 2,
}
