/*
 * Shows one shop item with its original and discounted prices and a discount percentage. A click
 * on the price label buys it.
 */
using UnityEngine;

public class LimitShopGoodsItem : MonoBehaviour
{
	public RewardItem rewardItem;
	public UILabel limitCountLabel;
	public UILabel ortPriceLabel;
	public UILabel priceLabel;
	public UILabel discountLabel;

	private LimitShopGoodsData limitShopGoodsData;
	public void SetItem(LimitShopGoodsData data)
	{
		limitShopGoodsData = data;

		rewardItem.SetItemValue (data.rewardData);
		limitCountLabel.text = data.limitCount.ToString ();
		// The "[s]" prefix is NGUI markup that strikes through the original price.
		ortPriceLabel.text = "[s]"+ data.orgPrice.ToString();
		priceLabel.text = data.price.ToString ();
		// The discount is rounded to whole percent: price 80 against an original 100 shows "-20%".
		discountLabel.text = "-"+Mathf.Round((1-data.price*1.0f/data.orgPrice*1.0f)*100f).ToString()+"%";
	}

	void Start()
	{
		// The buy button the prefab wired.
		UIEventListener.Get(priceLabel.gameObject).onClick = go => Buy ();
	}

	public void Buy()
	{
		LimitActivityAction.GetInstance ().BuyLimitShopGoods ((ushort)limitShopGoodsData.id);
	}
}
