/// <summary>
/// Battle sides numbered 0 to 2, with Self = 0 as the default value.
/// </summary>
public enum FightCamp
{
    Self = 0,
    Enemy = 1,
    Friend = 2
}
