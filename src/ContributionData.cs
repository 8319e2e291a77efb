/*
 * Tracks one currency that can be contributed to the guild and how many times it has been given.
 * GetInfo looks up the pool tier for the next count, Times + 1.
 */
using UnityEngine;
using System;

public class ContributionData {
	
	public Currency currency = new Currency();
	
	private int Times = 0;//当前次数，下一轮次改变时间
	
	public ContributionInfo GetInfo{get{return GuildPool.GetConInfo((byte)currency.type, Times+1);}}
	
	public void InitData(int Type, int times)
	{
		Times = times;
		// The int type is narrowed to a byte before the enum cast.
		currency.type = (Currency.CURRENCY_TYPE)((byte)Type);
	}
	
	public void SetTimes(int times)
	{
		Times = times;
	}
	
	public int GetTimes()
	{
		return Times;
	}
}
