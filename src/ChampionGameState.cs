/// <summary>
/// NoCanApply = 0 is the default value.
/// </summary>
public enum ChampionGameState
{
    NoCanApply = 0,//不可申请
    CanApply = 1,//可申请
    IsApply = 2//已申请
}
