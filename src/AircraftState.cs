/// <summary>
/// Aircraft phases numbered 1 to 4, so the default value 0 matches no member.
/// </summary>
public enum AircraftState
{

    Takeoff = 1,
    Flying = 2,
    Fight = 3,
    Leave = 4,

}
