/// <summary>
/// State of a ship's unit: in use, being upgraded, or being repaired.
/// </summary>
public enum UnitState : byte
{
    NORMAL = 0,
    LEVELING = 1,
    REPAIR = 2,
}
