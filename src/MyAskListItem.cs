/*
 * Row in the support panel's question list. SetItemValue shows up to six characters of the title
 * and copies the question and reply into the panel when askSort is 1. It also shows a corner mark
 * for an answered question not yet viewed. A click makes this row's info the controller's current
 * item, marks it viewed with status 0, then has the panel show it and reset its scroll.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyAskListItem : MonoBehaviour,IItemValue{
	public int myAskQuestionsNums;

	private myAskItemInfo myAskInfo;
	
	public GameObject uibg;
	
	public UILabel myAskEnum;
	public UILabel myAskDesc;
	public UILabel GmReplyDesc;			
	public GameObject uiCornerMark;
	
	private GmOnLineContoller gmonlineController{get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline) as GmOnLineContoller;}}
	
	void Awake()
	{
		UIEventListener.Get(gameObject).onClick = go => clickItemBT();
	}

	public void  SetItemValue(object item)
	{
		myAskInfo = (myAskItemInfo)item;

		string temp = myAskInfo.askTitle;

		// Titles longer than 6 characters are cut to their first 6, so a 10-character title shows
		// 6.
		if(temp.Length > 6)
		{
			string str = temp.Remove(6);
			myAskEnum.text = str;
		}
		else
		{
			myAskEnum.text = myAskInfo.askTitle;	
		}

		if(myAskInfo.askSort == 1)
		{
			Gm0nlinepanel.GetInstance().myAskDesc.text = myAskInfo.myAskQuestionsDescInfo;
			Gm0nlinepanel.GetInstance().gmReplyDesc.text = myAskInfo.GmReplyDesc;
			this.myAskEnum.gameObject.SetActive(true);
		}
		// The mark shows only for status 1 with isCheckQuestion false; status 1 with the flag set
		// leaves the mark as it was.
		if(myAskInfo.status == 1)
		{
			if(myAskInfo.isCheckQuestion == false)
				uiCornerMark.SetActive(true);
		}
		else
		{
			uiCornerMark.SetActive(false);
		}
	}
	
	public void clickItemBT()
	{
		// Cur_Info and myAskInfo are then the same object, so setting isCheckQuestion also changes
		// this row's info.
		gmonlineController.Cur_Info = myAskInfo;
		gmonlineController.Cur_Info.isCheckQuestion = true;	
		// Status 0 is what Refresh and goRefresh read to hide the red dot.
		myAskInfo.status = 0;
		Gm0nlinepanel.GetInstance().getClickItemBT(this,myAskInfo);
		uiCornerMark.gameObject.SetActive(false);
		if(Gm0nlinepanel.GetInstance() != null)
			Gm0nlinepanel.GetInstance().RefreshGmPanel();
	}
	public void SetReplylight()
	{
		this.myAskDesc.gameObject.SetActive(true);
		this.GmReplyDesc.gameObject.SetActive(true);
		myAskEnum.color = Color.green;
	}
	/// <summary>
	/// The dark state hides the question text but keeps the reply label visible.
	/// </summary>
	public void setReplyDark()
	{
		this.myAskDesc.gameObject.SetActive(false);
		this.GmReplyDesc.gameObject.SetActive(true);
		myAskEnum.color = new Color(0.29f,0.79f,1f);
		
	}
	public object GetItemValue()
	{
		return myAskInfo;
	}
}
