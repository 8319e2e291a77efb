/// <summary>
/// A medal slot of the player and the medal worn in it (0 = none).
/// </summary>
public class MedalLimitData
{
    public byte slotId;
    public ushort wearingMedalId;

    public MedalLimitInfo medalLimitInfo
    {
        get { return MedalPool.GetMedalLimitInfo(slotId); }
    }

    public bool IsOpen
    {
        get
        {
            return medalLimitInfo != null && GameManager.GetInstance().GetPlayer().level >= medalLimitInfo.openNeedLv;
        }
    }

    /// <summary>
    /// The border of a medal of this quality; an empty slot (0) takes the lowest one.
    /// </summary>
    public string GetBorderSpriteName(byte quality)
    {
        return Config.GetBorderSpriteName(quality > 0 ? quality : 1, true);
    }
}
