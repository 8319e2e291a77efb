/*
 * Shows one reward as its name and count, e.g. "Name x 3", plus its icon; SetItemValue stores the
 * RewardData and redraws at once.
 */
using UnityEngine;

public class BoxRewardItem : MonoBehaviour, IItemValue {
	public UILabel labCount;
	public UIIcon icon;

	private RewardData rewardData;
	

	public void SetItemValue(object item)
	{
		rewardData = (RewardData)item;
		Refresh ();
	}

	public object GetItemValue()
	{
		return rewardData;
	}

	private void Refresh()
	{
		labCount.text = rewardData.GetRewardName () + " x " + rewardData.rewardCount.ToString();
		icon.SetIcon (rewardData.GetRewardInfo ());
	}
}
