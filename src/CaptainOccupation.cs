/// <summary>
/// Captain roles numbered 1 to 4, so the value 0 is unnamed.
/// </summary>
public enum CaptainOccupation
{
    Drive = 1,
    Gun = 2,
    torpedo = 3,
    AirPlane = 4 ,
}
