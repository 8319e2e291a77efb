/// <summary>
/// Row of Data/sailorOpenLv: the captain level that opens a sailor position.
/// </summary>
public class SailorOpenLvInfo
{
    public byte sailorPosition;
    public int needCaptainLv;
}
