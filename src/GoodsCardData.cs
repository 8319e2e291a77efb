/*
 * Holds fields only: a day count, a reward list, today's claim flag, a VIP rank and a price.
 */
using System.Collections.Generic;

/**
 * 购买钻石卡的数据
 */
public class GoodsCardData{
	public short goodsYueKaDay;
	public List<RewardData> goodsYuekaRewardList = new List<RewardData>(); 
	public bool isGetGoodsYueKaToday;
	public byte vipRank;
	public float goodsYueKaPrice;
}
