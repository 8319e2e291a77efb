/// <summary>
/// Byte-backed country codes 1 to 8, numbered independently of NationType and CaptainCountry.
/// </summary>
public enum CountriesType : byte
{
    MEI = 1,
    YING = 2,
    DE = 3,
    RI = 4,
    NUO_WEI = 5,
    XI_LA = 6,
    YI_DA_LI = 7,
    FA = 8
}
