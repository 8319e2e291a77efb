/*
 * Holds a score shop's list of voucher sources and its list of goods.
 */
using System.Collections.Generic;

public class ScoreShop
{
    public List<VoucherGetWayData> voucherGetWayList = new List<VoucherGetWayData>();
    public List<ScoreShopGoods> goodsList = new List<ScoreShopGoods>();
}
