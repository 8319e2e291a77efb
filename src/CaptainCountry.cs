/// <summary>
/// Captain nations numbered 1 to 5, so the default value 0 matches none of them.
/// </summary>
public enum CaptainCountry
{
    Jeapan = 1,
    Germany = 2,
    England = 3,
    America = 4,
    Russ = 5,
}
