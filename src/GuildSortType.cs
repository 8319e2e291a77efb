/// <summary>
/// Guild list sort keys numbered 1 to 5, so the value 0 is unnamed.
/// </summary>
public enum GuildSortType
{
    LV = 1,
    Combat = 2,
    Contrbuition = 3,
    ContrbuitionToday = 4,
    Pos = 5
}
