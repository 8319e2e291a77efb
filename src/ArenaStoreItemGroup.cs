/*
 * Drives the arena shop's tabbed list. A ship tab and an item tab filter the shop controller's
 * goods by reward type, and an item pool renders the filtered list. Start records the scroll
 * panel's initial position and clip offset. Each tab change restores them and then refreshes, so a
 * newly shown list starts from the recorded scroll position.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ArenaStoreItemGroup : MonoBehaviour {
	
	UIItemListPool itemPool = new UIItemListPool();
	public UILabel imgNum;
	public GameObject parent;
	public UIToggle toggleShip;
	public UIToggle toggleItem;

	public UIPanel gmPanel;
	private float gmPanelY;
	private float gmPanelOffY;

	private bool isNeedTime = false;

	void Start()
	{
		// The two tabs are one group, the ship tab on at the start (the list's own default).
		toggleShip.group = toggleItem.group = 1340;
		toggleShip.value = true;
		EventDelegate.Add(toggleShip.onChange, OnCheckToggle);
		EventDelegate.Add(toggleItem.onChange, OnCheckToggle);
		if(gmPanel != null)
		{
			gmPanelY = gmPanel.transform.localPosition.y;
			gmPanelOffY = gmPanel.clipOffset.y;
		}
	}

	public void Init()
	{
		// Sets up the pool with the store item prefab and the parent object that will hold the
		// rows.
		itemPool.Init(Config.ArenaStoreItem, 6, parent);
	}

	public void RefreshGmPanel()
	{
		if(gmPanel != null)
		{
			// The spring is disabled so a scroll animation in progress cannot move the panel away
			// from the restored position.
			SpringPanel springPanel = gmPanel.GetComponent<SpringPanel>();
			if(springPanel != null)
			{
				springPanel.enabled = false;
			}
			gmPanel.transform.localPosition = new Vector3(gmPanel.transform.localPosition.x,gmPanelY,0);
			gmPanel.clipOffset = new Vector2(gmPanel.clipOffset.x,gmPanelOffY);
		}
	}

	public void Refresh()
	{
		imgNum.text = GameManager.GetInstance().GetPlayer().pvpPoint.ToString();
		List<ShopGoodsForPlayer> objs = shopController.Shop_GoodsList;
		// Warships are the fallback when neither tab is on.
		RewardType type = RewardType.WARSHIP;
		if (toggleShip.value)
			type = RewardType.WARSHIP;
		else if (toggleItem.value)
			type = RewardType.ITEM;
		// The method name given here must match ArenaStoreItem.SetItemValue, which receives each
		// filtered entry.
		itemPool.Refresh(CheckList(objs,type), "SetItemValue", string.Empty);
		
	}
	
	public List<ShopGoodsForPlayer> CheckList(List<ShopGoodsForPlayer> list,RewardType rewardType)
	{
		List<ShopGoodsForPlayer> newList = new List<ShopGoodsForPlayer>();
		foreach(ShopGoodsForPlayer data in list)
		{
			// Entries without shopGoodInfo are dropped, and the rest keep their original order.
			if (data.shopGoodInfo!=null)
			{
				if (data.shopGoodInfo.typeID==rewardType)
				{
					newList.Add(data);
				}
			}
		}
		return newList;
	}
	
	public void OnCheckToggle()
	{
		RefreshGmPanel();	
		Refresh();
	}

	ShopController shopController
	{
		get {
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop) as ShopController;
		}
	}
}
