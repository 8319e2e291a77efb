/*
 * Holds one discounted shop item with its prices and purchase limit.
 */
using UnityEngine;

public class LimitShopGoodsData
{
	public int id;
	public RewardType type;
	public int goodsCount;
	public int orgPrice;
	public int price;
	public int limitCount;

	/// <summary>
	/// Builds a new RewardData on each access; the id is cast to ushort.
	/// </summary>
	public RewardData rewardData
	{
		get
		{
			return new RewardData ()
			{
				rewardId = (ushort)id,
				rewardType = (byte)type,
				rewardCount = goodsCount,
			};
		}
	}
}
