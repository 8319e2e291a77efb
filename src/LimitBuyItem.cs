/*
 * Shows one limited bundle as a card with its bonus, live countdown, reward icons and price. A
 * click on its button sends the purchase for the stored data.
 */
using UnityEngine;

public class LimitBuyItem : MonoBehaviour
{
	public UILabel proLabel;
	public UILabel timeLabel;
	public UIGrid itemGtid;
	public UITexture bgTexture;
	public GameObject btnObj;
	public UILabel moneyLabel;

	private LimitBuyData data;
	private UIItemListPool itemListPool = new UIItemListPool();
	public void SetItem (LimitBuyData tData)
	{
		// The reward pool is created on the first SetItem only and reused afterwards.
		if(itemListPool.GetItemList().Count == 0)
			itemListPool.Init(Config.LimitBuyRewardItem,3,itemGtid.gameObject);

		data = tData;

		if (data.proVaule == 0) {
			proLabel.gameObject.SetActive (false);
		} else {
			proLabel.gameObject.SetActive (true);
			// proVaule is multiplied by 100 for display, so a value of 5 shows "+500%"; a zero
			// bonus hides the label.
			proLabel.text = "+" + data.proVaule*100 + "%";
		}
		timeLabel.text = TimeManager.TimeToString ((int)data.time.currentTime);
		itemListPool.Refresh (data.rewardList,"SetItem", string.Empty);
		itemGtid.Reposition ();
		// Rewards are laid out five per row: 7 rewards give 2 rows, a height of 80 + 2*130 = 340
		// and a button y of 170 - (340 - 30) = -140.
		int tHeight = Mathf.CeilToInt (data.rewardList.Count / 5.0f);
		bgTexture.height = 80 + tHeight * 130;
		btnObj.transform.localPosition = new Vector3 (0, 170 - (bgTexture.height - 30), 0);
		ChongZhiInfo info = RechargePool.GetChongZhiInfo (data.rechargeType);
		if (info != null) {
			moneyLabel.text = info.fuhao + info.money;
		} else {
			moneyLabel.text = string.Empty;
		}
	}

	void Start()
	{
		UIEventListener.Get(btnObj).onClick = go => Buy ();
	}

	public void Buy()
	{
		LimitActivityAction.GetInstance ().BuyLimit (data);
	}

	/// <summary>
	/// Reads data every frame, so it relies on SetItem having run first.
	/// </summary>
	void Update()
	{
		timeLabel.text = TimeManager.TimeToString ((int)data.time.currentTime);
	}
}
