/*
 * Holds one limited-time bundle: bonus value, countdown, recharge tier and rewards.
 */
using System.Collections.Generic;
using UnityEngine;

public class LimitBuyData
{
	public int id;
	public string name;
	public short proVaule;
	public MyTime time;
	public byte rechargeType;
	public List<RewardData> rewardList = new List<RewardData>();
}
