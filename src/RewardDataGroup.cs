/*
 * One reward level of a fund, with its id, level, claim flags and parsed reward list. money
 * returns the count of the first reward with type 1 and id 1, or 0 if none. SetRewardList rebuilds
 * the list from a string.
 */
using System.Collections.Generic;
using UnityEngine;
/**
 * 至尊卡的每天数据
 */
public class RewardDataGroup{
	public short id;
	public byte level;
	
	public bool isGet;
	public List<RewardData> rewardList = new List<RewardData>();
	public FundData fundData;
    public bool IsCanClaim;

	/**
	 * 代表的钱数量
	 */
	public int money
	{
		get
		{
			foreach(RewardData reward in rewardList)
			{
				if(reward.rewardType == 1 && reward.rewardId == 1)
					return reward.rewardCount;
			}

			return 0;
		}
	}

	/**
	 * 设置奖励数量
	 */
	public void SetRewardList(string str)
	{

        rewardList.Clear();
		// The format is entries split by $, each written as type,id,count. For example,
		// "1,1,500$2,3,1" gives two rewards, and money reads 500 from the first. A malformed or
		// empty entry makes Parse throw, leaving only the rewards parsed before it.
		string[] rewardStr = str.Split('$');
		for(int i = 0; i < rewardStr.Length; i++)
		{
			string[] itemStr = rewardStr[i].Split(',');
			RewardData reward = new RewardData();
			reward.rewardType = byte.Parse(itemStr[0]);
			reward.rewardId   = ushort.Parse(itemStr[1]);
			reward.rewardCount = int.Parse(itemStr[2]);

			rewardList.Add(reward);
		}
	}
}
