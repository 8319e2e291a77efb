/// <summary>
/// A ware of the war-coin shop: what it gives, its price and how many buys are left.
/// </summary>
public class ShopWares
{
    public int id;
    public RewardData rewardData = new RewardData();
    public int price;
    public short limitCount;
}
