/*
 * Builds share posts for game events and sends them through RussSdk. Each Share_ method starts the
 * loading screen and looks up the ShareInfo for one ShareType in SharePool. Some methods then
 * replace the wildcard in its describe text with extra via TipInfo. Each passes the text and a
 * fixed ID to RussSdk.SharePicture, which captures the screen once the frame ends. CanShare and
 * CanInvite report whether the current AccountControl.Channel supports sharing or inviting.
 */
using UnityEngine;

/// <summary>
/// One row of the share table: type is the ShareType value used as the lookup key in SharePool, and
/// describe is the post text.
/// </summary>
public class ShareInfo
{
	public int type;
	public string describe;
}
public class ShareManager 
{
	private static ShareManager instance;
	/// <summary>
	/// Created on first access and reused afterward.
	/// </summary>
	public static ShareManager GetInstance()
	{
		if (instance == null)
		{
			instance = new ShareManager();
		}
		return instance;
	}

	public void Share_ArenaFight(ChannelType type, string extra)
	{
		LoadingControl.GetInstance ().StartLoading (1, false, 0f);
		// GetInfo returns null when the share table has no row for this type, and reading describe
		// then throws NullReferenceException, so SharePool.Read must have run first.
		ShareInfo info = SharePool.GetInfo (ShareType.ArenaFight);
		string str = TipInfo.ReplaceWildcard (info.describe, extra);
		// Only Facebook and VK channels lead to a capture; on other channels SharePicture returns
		// without sharing.
		RussSdk.SharePicture(type, str, 2);
	}
	public void Share_NewCaptain(ChannelType type,string extra)
	{
		LoadingControl.GetInstance ().StartLoading (1, false, 0f);
		ShareInfo info = SharePool.GetInfo (ShareType.GetNewCaptain);
		string str = TipInfo.ReplaceWildcard (info.describe, extra);
		RussSdk.SharePicture(type, str, 3);
	}
	public void Share_CatchShip(ChannelType type, string extra)
	{
		LoadingControl.GetInstance ().StartLoading (1, false, 0f);
		ShareInfo info = SharePool.GetInfo (ShareType.CatchShip);
		string str = TipInfo.ReplaceWildcard (info.describe, extra);
		RussSdk.SharePicture(type, str, 0);
	}
	public void Share_NarmalGuanka(ChannelType type, string extra)
	{
		LoadingControl.GetInstance ().StartLoading (1, false, 0f);
		ShareInfo info = SharePool.GetInfo (ShareType.NarmalGuanka);
		string str = TipInfo.ReplaceWildcard (info.describe, extra);
		RussSdk.SharePicture(type, str, 1);
	}

	public void Share_Drinking(ChannelType type, string extra)
	{
		LoadingControl.GetInstance ().StartLoading (1, false, 0f);
		ShareInfo info = SharePool.GetInfo (ShareType.Drinking);
		string str = TipInfo.ReplaceWildcard (info.describe, extra);
		RussSdk.SharePicture(type, str, 0);
	}

	public void Share_HardGuanka(ChannelType type, string extra)
	{
		LoadingControl.GetInstance ().StartLoading (1, false, 0f);
		ShareInfo info = SharePool.GetInfo (ShareType.HardGuanka);
		string str = TipInfo.ReplaceWildcard (info.describe, extra);
		RussSdk.SharePicture(type, str, 0);
	}

	public void Share_GuildWar3(ChannelType type, string extra)
	{
		LoadingControl.GetInstance ().StartLoading (1, false, 0f);
		ShareInfo info = SharePool.GetInfo (ShareType.GuildWar3);
		string str = TipInfo.ReplaceWildcard (info.describe, extra);
		RussSdk.SharePicture(type, str, 0);
	}
	/// <summary>
	/// GuildWar4, Turntable and MilitaryRank send the describe text unchanged, with no wildcard
	/// substitution.
	/// </summary>
	public void Share_GuildWar4(ChannelType type)
	{
		LoadingControl.GetInstance ().StartLoading (1, false, 0f);
		ShareInfo info = SharePool.GetInfo (ShareType.GuildWar4);
		RussSdk.SharePicture(type, info.describe, 0);
	}

	public void Share_TurenTable(ChannelType type)
	{
		LoadingControl.GetInstance ().StartLoading (1, false, 0f);
		ShareInfo info = SharePool.GetInfo (ShareType.Turntable);
		RussSdk.SharePicture(type, info.describe, 0);
	}
	public void Share_MilitaryRank(ChannelType type)
	{
		LoadingControl.GetInstance ().StartLoading (1, false, 0f);
		ShareInfo info = SharePool.GetInfo (ShareType.MilitaryRank);
		RussSdk.SharePicture(type, info.describe, 0);
	}
	public bool CanInvite()
	{
		// Invite also allows Android_DraviTraFB, which CanShare leaves out.
		if(AccountControl.Channel == ChannelType.Android_FaceBook || AccountControl.Channel == ChannelType.Android_VK || AccountControl.Channel == ChannelType.Android_DraviTraFB)
		{
			return true;
		}
		return false;
	}

	public bool CanShare()
	{
		// Matches the two channels that RussSdk.SharePicture handles.
		if(AccountControl.Channel == ChannelType.Android_FaceBook || AccountControl.Channel == ChannelType.Android_VK)
		{
			return true;
		}
		return false;
	}
}
