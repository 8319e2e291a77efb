/*
 * One mail's header, body, attachments and battle details, sortable for display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MailInfo : IComparable
{
	public int SenderID;
	public string SenderName;
	public int MailID;
	public byte ReadType;
	public long lTime;
    public string time { get { return TimeManager.ToStringDateAndTime(lTime); } }
	public byte type;
	public byte day;
	public byte isGetAward;
    public Int32 AtkID;
    public string AtkName;
    public Int32 atkFightPower;
    public Int32 DefID;
    public string DefName;
    public byte result;
	public ServerTips mailTitle = new ServerTips();
	public ServerTips mailText = new ServerTips();

	public List<Currency> currencyList = new List<Currency>();
	public List<BackpackData> itemList = new List<BackpackData>();

    public Vector2 islandPos;
    public string islandName;
    public BattleMode battleMode;
    public bool isHaveAll;
    public int exploit;

	/// <summary>
	/// Orders unread mail (ReadType 0) before read mail, then newer before older. Example: an
	/// unread mail at time 100 sorts before a read mail at time 500, and of two unread mails the
	/// one at time 500 comes first. The cast throws on a non-MailInfo.
	/// </summary>
	public int CompareTo(object obj)
	{
		MailInfo mailInfo = (MailInfo)obj;
		//阅读状态
		if (this.ReadType != mailInfo.ReadType)
		{
			return this.ReadType.CompareTo(mailInfo.ReadType);
		}
		//邮件时间排序（即索引排序）
		return mailInfo.lTime.CompareTo(this.lTime);
	}
}
