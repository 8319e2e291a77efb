/// <summary>
/// The daily VIP experience event: exp given a day, how much was received of the maximum, and
/// whether today's was claimed (claimSign 1).
/// </summary>
public class VipExpData
{
    public ushort dayExp;
    public int currentReciveExp;
    public int maxReciveExp;
    public byte currentVip;
    public byte claimSign;
}
