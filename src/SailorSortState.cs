/// <summary>
/// Byte-backed sorting context: SHIP_HOUSE = 1 or SCHOOL = 2.
/// </summary>
public enum SailorSortState : byte
{
    SHIP_HOUSE = 1,
    SCHOOL = 2
}
