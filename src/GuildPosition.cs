/// <summary>
/// Byte-backed guild roles that rise numerically from Normal = 0 to President = 3.
/// </summary>
public enum GuildPosition : byte
{
    Normal = 0,
    Officer = 1,
    VicePresident = 2,
    President = 3
}
