/// <summary>
/// Byte-backed choice of which level gates opening: the player level or the main base level.
/// </summary>
public enum BuildingOpenLimitType : byte
{
    PLAYER_LV = 1,
    MAIN_BASE_LV = 2,
}
