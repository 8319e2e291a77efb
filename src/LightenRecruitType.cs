/// <summary>
/// Byte-backed recruit kinds numbered 0 to 5, so PRIMARY = 0 is the default.
/// </summary>
public enum LightenRecruitType : byte
{
    PRIMARY = 0,
    MIDDLE = 1,
    ADVANCED = 2,
    SPECIAL = 3,
    SPECIAL_ONE_DIAMON = 4,
    SPECIAL_TEN_DIAMON = 5,
}
