/// <summary>
/// A score-shop goods: what it gives, its voucher price before and after discount, and the buys
/// left.
/// </summary>
public class ScoreShopGoods
{
    public RewardData rewardData;
    public int orgNeedVoucher;
    public int needVoucher;
    public short limitCount;
}
