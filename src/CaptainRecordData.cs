/*
 * Holds captain recruit prices, the piece range, the refresh time, the remaining gold recruits and
 * the officers on offer. AddOfficer creates each officer through the officer handler, passing 0
 * and the given info id. GetOfficerList returns the stored list itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 军师招募记录数据
/// </summary>
public class CaptainRecordData
{	
	public int refreshTime;
	public ushort refreshPrice;
	public byte minPiece;
	public byte maxPiece;
	public int goldRecruitPrice;
	public ushort diamondRecruitPrice;
	public ushort diamondRecruitPrice_Ten;
	public byte goldRecruitNum;

	/// <summary>
	/// Nothing in this class removes entries; AddOfficer only appends.
	/// </summary>
	private List<Officer> officerList = new List<Officer>();
	
	public void AddOfficer(int infoId)
	{
		Officer officer = officerHandler.NewOfficer(0, infoId);
		officerList.Add(officer);
	}
	
	public List<Officer> GetOfficerList()
	{
		return officerList;
	}

	private OfficerHandler officerHandler {
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
	}
}
