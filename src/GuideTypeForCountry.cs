/// <summary>
/// Guide variants by country: China = 1 and Russ = 2, so 0 is unnamed.
/// </summary>
public enum GuideTypeForCountry
{
    China = 1,
    Russ = 2
}
