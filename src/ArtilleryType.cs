/// <summary>
/// Gun categories with implicit values 0 to 3, so Air is the default.
/// </summary>
public enum ArtilleryType
{
    Air,
    Main,
    Combined,
    Vice
}
