/*
 * Passes one reward to its RewardItem display.
 */
using UnityEngine;

public class LimitBuyRewardItem : MonoBehaviour
{
	public RewardItem rewardItem;
	private RewardData data;

	public void SetItem(RewardData tData)
	{
		data = tData;
		rewardItem.SetItemValue (data);
	}
}
