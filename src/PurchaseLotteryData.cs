/*
 * Holds one lottery slot: its position and its reward.
 */
using UnityEngine;

public class PurchaseLotteryData
{
	public byte pos;
	public RewardData rewardData = new RewardData();
}
