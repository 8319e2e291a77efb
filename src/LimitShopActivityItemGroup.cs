/*
 * Sub-view of the limited-shop discount event; lists the controller's shop goods as pooled
 * LimitShopGoodsItem entries.
 */
using UnityEngine;

public class LimitShopActivityItemGroup : AbsActivityItemGroup
{
	private UIItemListPool itemListPool = new UIItemListPool();

	public override void Init()
	{
		itemListPool.Init (Config.LimitShopGoodsItem, 1, grid.gameObject);
	}

	public override void Refresh()
	{
		itemListPool.Refresh (limitActivityController.limitShopManager.goodsList, "SetItem",string.Empty);
		grid.Reposition ();
	}

	/// <summary>
	/// GetActivityItemGroup matches on this value to reuse the group for this type.
	/// </summary>
	public override ActivityType GetActivityType()
	{
		return ActivityType.LIMIT_SHOP_DISCOUNT;
	}

	private LimitActivityController limitActivityController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
		}
	}
}
