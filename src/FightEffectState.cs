/// <summary>
/// Effect states with implicit values: Null = 0, the default, and Vertigo = 1.
/// </summary>
public enum FightEffectState
{
    Null ,
    Vertigo      //眩晕
}
