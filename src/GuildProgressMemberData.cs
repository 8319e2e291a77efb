/*
 * One member row of guild progress: rank, name, damage and guild position, with display helpers.
 */
using UnityEngine;
public class GuildProgressMemberData {

	public int rank;
	public string Name;
	public int Damage;
	public GuildPosition pos;
	
	
	
	//			当前排名
	public int GetRank()
	{
		// rank is zero-based, so rank 0 shows as 1.
		return this.rank + 1;
	}
	//			获取帮会职位
	public string GetPosName()
	{
		switch(this.pos)
		{
		case GuildPosition.Normal:
			return Config.ConfigString[32];
		case GuildPosition.VicePresident:
			return Config.ConfigString[34];
		case GuildPosition.President:
			return Config.ConfigString[35];
		case GuildPosition.Officer:
			return Config.ConfigString[33];
		}
		// Any unlisted position falls back to the Normal text.
		return Config.ConfigString[32];
	}
}
