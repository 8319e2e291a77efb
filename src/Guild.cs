/*
 * Client-side record of a guild, with its stats, war state and lists of members, contribution
 * entries and technology entries. The constructor builds one ContributionData per entry in
 * GuildPool's contribution list. SetConData and SetTecData later update those entries by currency
 * type or technology id. GetInfo reads static data for the id from GuildPool.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Guild {

	public int id;
	public int Rank;
	public string Name;
	public string PresidentName;
	public int NowNumber;
	public int MaxNumber;
	public int Level;
	public int NowExp;
	public int CreateNeedCurrencyNum;
	public int Combat;
	public string Announcement;
    public string Introduction;
    public GuildWarGuildState guildWarState;
    public int attackIndex;
    public int score;
	public GuildState State = GuildState.NoApply;
    public GuildWarGDefenseRecord guildWarGDefenseRecord = new GuildWarGDefenseRecord();
    private List<GuildPlayer> PlayerList = new List<GuildPlayer>();
	public int playerPage = 0;
	private List<ContributionData> ContributionList = new List<ContributionData>();//贡献数据
	private List<GuildTechnologyData> TechnologyList = new List<GuildTechnologyData>();
	
	
	public List<GuildPlayer> GetPlayerList()
	{
		return PlayerList;
	}
	
	/// <summary>
	/// Keeps the caller's list object as is; later changes to it show up here.
	/// </summary>
	public void SetPlayerList(List<GuildPlayer> tList)
	{
		PlayerList = tList;
	}
	
	public GuildInfo GetInfo{get{return GuildPool.GetInfo(id);}}
	
	/// <summary>
	/// Sums Combat over the current members, giving 0 for an empty list.
	/// </summary>
	public int GetAllCombat()
	{
		int Num = 0;
		for(int i = 0; i < PlayerList.Count; i++)
		{
			Num += PlayerList[i].Combat;
		}
		return Num;
	}
	
	public Guild()
	{
		InitConTribution();
	}
	
	
	public void InitConTribution()
	{
		List<ContributionInfo> tList = GuildPool.GetConInfoList();
		for(int i = 0; i < tList.Count; i++)
		{
			ContributionData data = new ContributionData();
			// Every entry starts at times 1, so its first shown tier is the pool entry for count
			// 2.
			data.InitData(tList[i].type, 1);
			ContributionList.Add(data);
		}
		TechnologyList.Sort();
	}
	
	public GuildTechnologyData SetTecData(int id, int num)
	{
		// Sets NowNum on the first entry whose info id matches and returns it; if none matches, it
		// logs an error and returns null.
		foreach(GuildTechnologyData data in TechnologyList)
		{
			if(data.GetInfo.id == id)
			{
				data.NowNum = num;
				return data;
			}
		}
		Debug.LogError("can't find this data with id ++" + id);
		return null;
	
	}
	
	
	public void SetConData(int type, int times)
	{
		// Updates every entry with that currency type, not just the first; if none matches,
		// nothing changes.
		foreach(ContributionData data in ContributionList)
		{
			if((byte)data.currency.type == type)
			{
				data.SetTimes(times);
			}
		}
	}
	
	public List<GuildTechnologyData> GetTecList()
	{
		return TechnologyList;
	}
	public List<ContributionData> GetConData()
	{
		return ContributionList;
	}
}
