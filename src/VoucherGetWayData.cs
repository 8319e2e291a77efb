/// <summary>
/// Holds one voucher way together with a byte count from 0 to 255.
/// </summary>
public class VoucherGetWayData
{
    public VoucherGetWay way;
    public byte count;
}
