/// <summary>
/// Warship classes, as the warship table's typeId holds them.
/// </summary>
public enum WarshipType : byte
{
    BATTLAIR = 1,
    DESTROYER = 2,
    LCRUISER = 3,
    LCARRIER = 4,
}
