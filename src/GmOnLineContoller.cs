/*
 * Handler holding the support-question state that the panel and its list rows share: the remaining
 * allowance, the player's question list, the row last clicked and the red-dot flag. Init only
 * marks it finished.
 */
using UnityEngine;
using System.Collections.Generic;
public class GmOnLineContoller : IHandler {
	private bool isEnd;
	public int asknums;
	
	public int gmReplyState;//gmReply---0为无回复；1为有回复
	public int  newAskNums;

	public List<int> replyID = new List<int>();
	public List<myAskItemInfo> myaskinfo = new List<myAskItemInfo>();
	public Dictionary<int,myAskItemInfo> GmOnLineTable = new Dictionary<int, myAskItemInfo>();
	public myAskItemInfo Cur_Info = new myAskItemInfo();
	public bool pubCurState;

	public HandlerType GetHanderType()
	{
		return HandlerType.GmOnline;
	}
	public void Init (Player oPlayer)
	{
		isEnd = true;//初始化完毕
	}
	
	public bool IsEnd ()
	{
		return isEnd;
	}

}
