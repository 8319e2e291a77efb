/*
 * Displays one arena shop entry and handles its buy button and detail tip. Refresh branches on the
 * good's reward type. Warships show the ship icon with a level-based border, type and nationality
 * sprites, and level markers. Other goods show the plain icon and a quality border. Both paths
 * then look up the price for the offered quantity. OnBuying passes the entry to the arena panel's
 * Buy, and OnClick looks up the good's info in the pool for its type and shows it in a detail tip.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ArenaStoreItem : MonoBehaviour, IItemValue {
	public UIIcon icon;
	public UIIcon shipIcon;
	public UILabel labPropPrice;
	public UILabel labGoodsCount;
	public UILabel labName;
	public GameObject buyButtonObj;
	public UISprite shipborder ;
	public UISprite border;
	public UISprite shipType;
	public UITexture CountrySprite;
	public List<GameObject> LV_list;
	
	ShopGoodsForPlayer shopGoodsForPlayer;

	void Awake()
	{
		UIEventListener.Get(buyButtonObj).onClick = go => OnBuying();
	}

	/// <summary>
	/// Each nationality property picks one of two sprite names, depending on
	/// AccountControl.isExamineMode as read at each access.
	/// </summary>
	private string America
	{
		get { return AccountControl.isExamineMode ? "GQ_ZJ_MG" : "CHW_9_12"; }
	}
	
	private string Jeapan
	{
		get { return AccountControl.isExamineMode ? "GQ_ZJ_RB" : "CHW_9_11"; }
	}
	
	private string Germany
	{
		get { return AccountControl.isExamineMode ? "GQ_ZJ_DG" : "CHW_9_14"; }
	}
	
	private string England
	{
		get { return AccountControl.isExamineMode ? "GQ_ZJ_YG" : "CHW_9_13"; }
	}
	
	private string Russian
	{
		get { return AccountControl.isExamineMode ? "GQ_ZJ_ELS" : "CHW_9_16"; }
	}

	public void SetItemValue(object item)
	{
		shopGoodsForPlayer = (ShopGoodsForPlayer)item;
		Refresh();
	}
	public object GetItemValue()
	{
		return shopGoodsForPlayer;
	}
	
	void Refresh()
	{
		if (null != shopGoodsForPlayer)
		{
			// Each branch activates one of icon and shipIcon and hides the other, so a row that
			// switches between a ship and an item shows only the matching icon.
			if(shopGoodsForPlayer.shopGoodInfo.typeID == RewardType.WARSHIP)
			{
				icon.gameObject.SetActive( false);
				shipIcon.gameObject.SetActive( true);
				shipIcon.SetIcon(shopGoodsForPlayer.shopGoodInfo);
				// The warship info is looked up by goodIds. Its level drives the name color, the
				// border and how many level markers are active.
				WarshipInfo tWarshipInfo = WarshipPool.GetWarshipInfo(shopGoodsForPlayer.shopGoodInfo.goodIds);
				labGoodsCount.text = "x" + shopGoodsForPlayer.goodsNum.ToString();
				labName.text = Config.GetColorFormLv(tWarshipInfo.lv)+shopGoodsForPlayer.shopGoodInfo.name;
				shipborder.spriteName = Config.GetShipBorderName(tWarshipInfo.lv, false);
				if (shipType != null)
				{
					// Types other than these four leave shipType's sprite name as it was.
					switch(tWarshipInfo.typeId) {
					case WarshipType.BATTLAIR:
						shipType.spriteName = "chuanku39";
						break;
					case WarshipType.DESTROYER:
						shipType.spriteName = "chuanku40";
						break;
					case WarshipType.LCRUISER:
						shipType.spriteName = "chuanku41";
						break;
					case WarshipType.LCARRIER:
						shipType.spriteName = "chuanku_cv_1";
						break;
					}
				}

				if(CountrySprite)
				{
					// Nationalities 1 to 5 each load a country texture. Any other value keeps the
					// current texture.
					switch(tWarshipInfo.nationality)
					{
					case 1:
						CountrySprite.mainTexture = Resources.Load("Icon/"+Config.CountryIconPath+Jeapan) as Texture;
						break;
					case 2:
						CountrySprite.mainTexture = Resources.Load("Icon/"+Config.CountryIconPath+Germany) as Texture;
						break;
					case 3:
						CountrySprite.mainTexture = Resources.Load("Icon/"+Config.CountryIconPath+England) as Texture;
						break;
					case 4:
						CountrySprite.mainTexture = Resources.Load("Icon/"+Config.CountryIconPath+America) as Texture;
						break;
					case 5:
						CountrySprite.mainTexture = Resources.Load("Icon/"+Config.CountryIconPath+Russian) as Texture;
						break;
					}
				}
				
				if(LV_list != null)
				{
					// For example, level 2 with four markers activates markers 0 and 1 and hides 2
					// and 3.
					for(int j =0 ;j< LV_list.Count;j++)
					{
						if(j< tWarshipInfo.lv)
						{
							NGUITools.SetActive(LV_list[j].gameObject, true);
						}
						else
						{
							NGUITools.SetActive(LV_list[j].gameObject, false);
						}
					}
				}
			}
			else
			{
				icon.gameObject.SetActive( true);
				shipIcon.gameObject.SetActive(false);
				icon.SetIcon(shopGoodsForPlayer.shopGoodInfo);
				labGoodsCount.text = "x" + shopGoodsForPlayer.goodsNum.ToString();
				labName.text = shopGoodsForPlayer.shopGoodInfo.name;
				border.spriteName = shopGoodsForPlayer.GetRewardData().GetQualityBorderSpriteName();
			}
			
			// The price comes from two parallel lists. The index where GoodsNum_List equals the
			// offered goodsNum selects the CurrencyNum_list entry at that index, so goodsNum 10
			// found at index 1 shows CurrencyNum_list[1]. With no match the label keeps its old
			// text, and with several matches the last one wins.
			for(int i=0;i<shopGoodsForPlayer.shopGoodInfo.GoodsNum_List.Count;i++)
			{
				if(shopGoodsForPlayer.shopGoodInfo.GoodsNum_List[i] == shopGoodsForPlayer.goodsNum)
				{
					labPropPrice.text = shopGoodsForPlayer.shopGoodInfo.CurrencyNum_list[i].ToString();
				}
			}
		}
	}

	public void OnBuying()
	{
		ArenaPanel.GetInstance().Buy(shopGoodsForPlayer);
	}

	public void OnClick()
	{	
		// Each pool lookup uses goodIds, and the sailor lookup casts it to ushort. Types without a
		// case pass the shop good info itself to the tip.
		switch(shopGoodsForPlayer.shopGoodInfo.typeID)
		{
		case RewardType.CAPTAIN:
			OfficerInfo officerInfo = OfficerPool.GetInfo(shopGoodsForPlayer.shopGoodInfo.goodIds);
			TipManager.GetInstance ().ShowAllGoodsDetailTip(officerInfo);
			break;
		case RewardType.ITEM:
			BackpackInfo backpackInfo = ItemPool.GetBackPackInfo(shopGoodsForPlayer.shopGoodInfo.goodIds);
			TipManager.GetInstance ().ShowAllGoodsDetailTip(backpackInfo);
			break;
		case RewardType.SAILOR:
			SailorInfo sailorInfo = SailorPool.GetSailorInfo((ushort)shopGoodsForPlayer.shopGoodInfo.goodIds);
			TipManager.GetInstance ().ShowAllGoodsDetailTip(sailorInfo);
			break;
		case RewardType.WARSHIP:
			WarshipInfo warshipInfo = WarshipPool.GetWarshipInfo(shopGoodsForPlayer.shopGoodInfo.goodIds);
			TipManager.GetInstance ().ShowAllGoodsDetailTip(warshipInfo);
			break;
		default:
			TipManager.GetInstance ().ShowAllGoodsDetailTip(shopGoodsForPlayer.shopGoodInfo);
			break;
		}
	}

	ShopController shopController
	{
		get {
			return GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.Shop) as ShopController;
		}
	}
}
