/// <summary>
/// Ids of skills that the buff code treats apart.
/// </summary>
public class SpellTypeId
{
    // Its buffs stay when the captain who cast it sinks.
    public const int RIGHT_EYE = 1502;
}
