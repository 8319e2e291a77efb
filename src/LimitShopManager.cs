/*
 * Holds the limited shop's goods list and looks items up by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class LimitShopManager
{
	public List<LimitShopGoodsData> goodsList = new List<LimitShopGoodsData>();

	/// <summary>
	/// Returns the first item with a matching id, or null.
	/// </summary>
	public LimitShopGoodsData GetLimitShopGoodData(int id)
	{
		foreach (LimitShopGoodsData data in goodsList) {
			if (data.id == id) {
				return data;
			}
		}
		return null;
	}
}
