/// <summary>
/// A goods slot of a shop as offered to this player: the shop-table row and the count it sells.
/// </summary>
public class ShopGoodsForPlayer
{
    public byte Pos;
    public int id;
    public int goodsNum;
    public MallGoodsInfo shopGoodInfo;

    public RewardData GetRewardData()
    {
        RewardData data = new RewardData();
        if (shopGoodInfo != null)
        {
            data.rewardType = (byte)shopGoodInfo.typeID;
            data.rewardId = (ushort)shopGoodInfo.goodIds;
        }
        data.rewardCount = goodsNum;
        return data;
    }
}
