/// <summary>
/// What a blueprint cell last showed, so a refresh that finds the same state can keep its
/// animation.
/// </summary>
public class BluePrintStateItem
{
    public BluePrintState state;
}
