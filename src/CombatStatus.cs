/// <summary>
/// Normal = 0 is the default, so a ship starts without fire or sinking.
/// </summary>
public enum CombatStatus
{
    Normal = 0,
    CatchFire = 1 ,//着火 ,
    Wreck = 2,//沉没
}
