/*
 * Holds one recharge tier of the lottery: its money amount, draws and times left to collect, and
 * its slot rewards.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseLotteryGrade
{
	public int money;
	public byte lastCount;
	public byte lastGetCount;
	public List<PurchaseLotteryData> purchaseLotteryDataList = new List<PurchaseLotteryData>();

	public bool IsCanClaim()
	{
		if (lastCount > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the first entry with a matching position, or null.
	/// </summary>
	public PurchaseLotteryData GetPurchaseLotteryData(byte pos)
	{
		foreach (PurchaseLotteryData curData in purchaseLotteryDataList) {
			if(curData.pos == pos)
				return curData;
		}	
		return null;
	}
}
