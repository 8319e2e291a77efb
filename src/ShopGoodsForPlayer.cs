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

    /// <summary>
    /// The price of goodsNum: the table's price at the position of that count, in the good's currency.
    /// </summary>
    public Currency GetPrice()
    {
        Currency price = new Currency();
        if (shopGoodInfo != null)
        {
            price.type = (Currency.CURRENCY_TYPE)shopGoodInfo.currencyType;
            int i = shopGoodInfo.GoodsNum_List.IndexOf(goodsNum);
            if (i >= 0 && i < shopGoodInfo.CurrencyNum_list.Count)
            {
                price.restAmount = shopGoodInfo.CurrencyNum_list[i];
            }
        }
        return price;
    }
}
