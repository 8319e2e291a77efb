/// <summary>
/// New-player protection gift: open state, whether diamonds can be taken now, how many and how
/// often.
/// </summary>
public class TiroData
{
    public byte isOpen;
    public byte isCanGet;
    public int dim;
    public byte limitCount;
    public int totilDim;
    public byte tiroLimitTime;
}
