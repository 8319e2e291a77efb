/*
 * In-game support panel where the player files a question in one of four categories and reads
 * replies. Start stores the static instance, the word-limit template and the two scroll panels'
 * starting positions. Init wires the four category buttons and the ask, reply, send and close
 * buttons. Each category button sets qType, clears that category's inputs and calls Refresh, which
 * highlights the choice, fills the list of earlier questions from GmOnLineContoller and sets the
 * red dot. Update recounts the characters left every frame, and MyAskListItem rows call back
 * through GetInstance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Gm0nlinepanel : BasePanel {

    /// <summary>
    /// ++++++++提问使用
    /// </summary>
	public GameObject askPanel,ReplyPanel;
	public GameObject askUIBG,replyUIBG;
	public UILabel titleDesc;//提示内容
	public UIInput myTitle0;
	public UIInput myTitle1;
	public UIInput myTitle2;
	public UIInput myTitle3;
	public UIInput questionsInfo0;
	public UIInput questionsInfo1;
	public UIInput questionsInfo2;
	public UIInput questionsInfo3;
	public UILabel curServer;
	public GameObject[] itemTitleList;
	public GameObject[] itemDescInfoList;
	public MyAskEnumItem[] itemlist;
	public UILabel asknums;
	public List<MyAskListItem> myasklist = new List<MyAskListItem>();
	public UILabel myAskDesc;
	public UILabel gmReplyDesc;
	public UIGrid GmGrid;
	public UILabel sendnums;
	public GameObject obj;
	public UIItemListPool GmItemListPool = new UIItemListPool();
	public UIPanel gmPanel;
	/// <summary>
	/// Starting y and clip offset y of gmPanel, saved in Start so RefreshGmPanel can restore the
	/// scroll.
	/// </summary>
	private float gmPanelY;
	private float gmPanelOffY;
	public UIPanel gm2Panel;
	private float gm2PanelY;
	private float gm2PanelOffY;


	/// <summary>
	/// Characters left in the current question: maxNums minus the input length, recomputed each
	/// frame.
	/// </summary>
	private int _curNums ;//当前字数————
	private int maxNums = 500;//最大字数
	/// <summary>
	/// Order matters: each value equals the index of its button, title and description object in
	/// the arrays, and the category code passed to SendGM.
	/// </summary>
	public enum QuestionType{
		BUG,
		Set,
		Charge,
		Sugestion,
	}
	private ServerInfo _serverInfo{get{return AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);}}
	private static GmOnLineContoller gmonlineController{get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline) as GmOnLineContoller;}}
	private ServerInfo serverInfo;
	private QuestionType qType;
	private bool isRemindRefesh = false;
	
	/// <summary>
	/// Set in Start, so GetInstance returns null until this panel's Start has run.
	/// </summary>
	private static Gm0nlinepanel instance;
	private string strd;
	public static Gm0nlinepanel GetInstance()
	{
		return instance;
	}
	public void Start()
	{
		instance = this;
		strd = Config.ConfigString[1319];
		this.gmPanelY = this.gmPanel.transform.localPosition.y;
		this.gmPanelOffY = this.gmPanel.clipOffset.y;
		this.gm2PanelY = this.gm2Panel.transform.localPosition.y;
		this.gm2PanelOffY = this.gm2Panel.clipOffset.y;
	}
	
	public override IEnumerator Init()
	{
		askPanel.SetActive(true);
		ReplyPanel.SetActive(true);
		askUIBG.SetActive(false);
		replyUIBG.SetActive(false);
		GmItemListPool.Init (Config.GmReplyItems,5, this.GmGrid.gameObject);
		GmGrid.Reposition();
		// What the prefab held: the category buttons BTElement0-3, the ask and reply tabs, the send button.
		System.Action[] checks = { CheckBug, CheckSet, CheckCharge, CheckSugestion };
		for (int i = 0; i < itemlist.Length; i++)
		{
			// Copied into loop locals so that each lambda captures its own item and check, not the
			// shared loop variable.
			MyAskEnumItem item = itemlist[i];
			System.Action check = checks[i];
			item.name = "BTElement" + i;
			UIEventListener.Get(item.gameObject).onClick = go => { item.onPressed(go); check(); };
		}
		ArenaPanel.Button(gameObject, "BtnAsk").onClick = go => submitQuestions();
		ArenaPanel.Button(gameObject, "BtnReply").onClick = go => questionAnswer();
		ArenaPanel.Button(askPanel, "BtnSend").onClick = go => send();
		ArenaPanel.Button(gameObject, "BtnClose").onClick = go => OnClose();
		if(string.IsNullOrEmpty (strd))
		{
			strd = Config.ConfigString[1319];
		}
		yield break;
	}	
	public override IEnumerator Show()
	{
		string str = Config.ConfigString[1317];
		curServer.text = str.Replace("{1}",_serverInfo.Logicname);
		// _curNums is 0 both before the first Update and when exactly 500 characters are typed;
		// both cases show maxNums. It goes negative only when a non-BUG input passes 500, and then
		// tip 10086 is shown.
		if (_curNums == 0) {
			titleDesc.text = strd.Replace("{1}",maxNums.ToString());
		}
		else if(_curNums < 0)
		{
			TipManager.GetInstance().ShowTip(10086,null,null,null,null);
		}
		else
		{
			titleDesc.text = strd.Replace("{1}",_curNums.ToString());
		}
		yield break;
	}

	/// <summary>
	/// 刷新该界面
	/// </summary>
	public override void Refresh()
	{
		List<myAskItemInfo> aslist = null;
		string str = Config.ConfigString[6667];
		// Template 6667 gets {1} replaced by the controller's remaining question count.
		sendnums.text = str.Replace("{1}",gmonlineController.asknums.ToString());
		Debug.Log(sendnums.text+ "99999999999999");
		for(int i = 0;i < itemlist.Length;i++)
		{
			if(i == (int)qType)
			{
				// Stores the selected index in id, which updateCharNums uses to choose which input
				// to count.
				id  = i;
				itemlist[i].SetLight();
				itemTitleList[i].SetActive(true);
				itemDescInfoList[i].SetActive(true);
			}
			else
			{
				itemlist[i].SetDark();
				itemTitleList[i].SetActive(false);
				itemDescInfoList[i].SetActive(false);
			}
		}
		if(gmonlineController.myaskinfo.Count > 0)
		{
			aslist = gmonlineController.myaskinfo;

			// Each pooled row receives its myAskItemInfo through SetItemValue.
			GmItemListPool.Refresh (aslist, "SetItemValue", string.Empty);
			GmGrid.Reposition();
			// Shows the count against a fixed 10, for example "3/10".
			asknums.text = (gmonlineController.myaskinfo.Count + "/" + 10).ToString();

		}
		else
		{
			asknums.text = ("0/10").ToString();

		}
		// Each pass overwrites the red dot and pubCurState, so only the last entry's status
		// decides them: 0 hides the dot, anything else shows it.
		for(int i = 0;i < gmonlineController.myaskinfo.Count;i++)
		{
			if(gmonlineController.myaskinfo[i].status == 0)
			{
				obj.SetActive(false);
				gmonlineController.pubCurState = false;
			}
			else
			{
				obj.SetActive(true);
				gmonlineController.pubCurState = true;
			}
		}
	}
	/**
	 * 刷新Gm界面
	 */
	public void RefreshGmPanel()
	{
		// Resets both scroll panels to the y and offset saved in Start, with x forced to 0.
		this.gmPanel.transform.localPosition = new Vector3(0,this.gmPanelY,0);
		this.gmPanel.clipOffset = new Vector2(0,this.gmPanelOffY);
		
		this.gm2Panel.transform.localPosition = new Vector3(0,this.gm2PanelY,0);
		this.gm2Panel.clipOffset = new Vector2(0,this.gm2PanelOffY);
	}
	
	public void OnClose()
	{
		PanelManager.GetInstance().ShowPanel(Config.PlayerPanel,false,false);
	}
	private int id;
	private bool isSendAsk;
	private bool isGetAsk;
	private bool isSetUIbg;
	private bool isSend;
	
	public void submitQuestions()
	{
		isSendAsk = true;
		isGetAsk = false;
		askPanel.SetActive(true);
		// The reply panel stays active and is moved to x 1500; questionAnswer moves it back to the
		// origin.
		ReplyPanel.gameObject.transform.localPosition = new Vector3 (1500,0,0);
		askUIBG.SetActive(false);
		replyUIBG.SetActive(false);
	}
	public void questionAnswer()
	{
		// Sends message 3481 with no payload before switching to the reply view.
		GameClientNet.NetMsg.SendMsg(3481,null);
		isSendAsk = false;
		isGetAsk = true;
		isSetUIbg = true;
		askPanel.SetActive(false);
		ReplyPanel.gameObject.transform.localPosition = new Vector3 (0,0,0);
		askUIBG.SetActive(true);
		replyUIBG.SetActive(true);
	}
	public void send()
	{
		// asknums is the remaining allowance. At zero or below, tip 10088 is shown and nothing is
		// sent.
		if(gmonlineController.asknums > 0)
		{	
			switch(qType)
			{
				case QuestionType.BUG:
					// Title and body must both be non-empty, or tip 10087 is shown. On success
					// both inputs are cleared and the category code 0 to 3 goes with the request.
					if(!string.IsNullOrEmpty(myTitle0.value)  && !string.IsNullOrEmpty (questionsInfo0.value))
					{
						SystemOptionAction.GetInstance().SendGM(myTitle0.value,questionsInfo0.value,0);
						myTitle0.value = string.Empty;
						questionsInfo0.value = string.Empty;
						isSend = true;
					}
					else
					{
						TipManager.GetInstance().ShowTip(10087,null,null,null,null);
					}
					break;
				case QuestionType.Set:
					if(!string.IsNullOrEmpty(myTitle1.value)  && !string.IsNullOrEmpty (questionsInfo1.value))
					{
						SystemOptionAction.GetInstance().SendGM(myTitle1.value,questionsInfo1.value,1);
						myTitle1.value = string.Empty;
						questionsInfo1.value = string.Empty;
						isSend = true;
					}
					else
					{
						TipManager.GetInstance().ShowTip(10087,null,null,null,null);
					}
					break;
				case QuestionType.Charge:
					if(!string.IsNullOrEmpty(myTitle2.value)  && !string.IsNullOrEmpty (questionsInfo2.value))
					{
						SystemOptionAction.GetInstance().SendGM(myTitle2.value,questionsInfo2.value,2);
						myTitle2.value = string.Empty;
						questionsInfo2.value = string.Empty;
						isSend = true;
					}
					else
					{
						TipManager.GetInstance().ShowTip(10087,null,null,null,null);
					}
					break;
				case QuestionType.Sugestion:
					if(!string.IsNullOrEmpty(myTitle3.value)  && !string.IsNullOrEmpty (questionsInfo3.value))
					{
						SystemOptionAction.GetInstance().SendGM(myTitle3.value,questionsInfo3.value,3);
						myTitle3.value = string.Empty;
						questionsInfo3.value = string.Empty;
						isSend = true;
					}
					else
					{
						TipManager.GetInstance().ShowTip(10087,null,null,null,null);
					}
					break;
			}

		}
		else
		{
			TipManager.GetInstance().ShowTip(10088,null,null,null,null);

		}

	}

	/// <summary>
	/// Gms消息列表的点击事件
	/// </summary>
	/// <param name="_obj">点击的对象</param>
	/// <param name="GO">信息列表</param>
	public void getClickItemBT(MyAskListItem _obj,myAskItemInfo GO)
	{

		// Shows the clicked question and its reply, lights only the clicked row and dims the rest,
		// then updates the red dot.
		myAskDesc.text = GO.myAskQuestionsDescInfo;
		gmReplyDesc.text = GO.GmReplyDesc;
		foreach (GameObject item in GmItemListPool.GetItemList())
		{
			MyAskListItem ask = item.GetComponent<MyAskListItem>();
			if (ask == _obj) ask.SetReplylight(); else ask.setReplyDark();
		}
		goRefresh();
	}
	/// <summary>
	/// 查看小红点
	/// </summary>
	public void goRefresh()
	{
		// As in Refresh, the last entry's status decides the red dot, but here pubCurState is left
		// unchanged.
		for(int i = 0;i < gmonlineController.myaskinfo.Count;i++)
		{
			if(gmonlineController.myaskinfo[i].status == 0)
			{
				obj.SetActive(false);
			}
			else
			{
				obj.SetActive(true);
			}
		}
	}
	/// <summary>
	/// BUG
	/// </summary>
	public void CheckBug()
	{
		// Each Check method sets qType, clears that category's inputs through ShowTitleDesc, then
		// calls Refresh to re-highlight the buttons.
		qType = QuestionType.BUG;
		ShowTitleDesc(qType);
		Refresh ();
	
	}
	/// <summary>
	/// Set
	/// </summary>
	public void CheckSet()
	{
		qType = QuestionType.Set;
		ShowTitleDesc(qType);
		Refresh ();

	}
	/// <summary>
	/// Charge
	/// </summary>
	public void CheckCharge()
	{
		qType = QuestionType.Charge;
		ShowTitleDesc(qType);
		Refresh ();

	}
	/// <summary>
	/// Suggest
	/// </summary>
	public void CheckSugestion()
	{
		qType = QuestionType.Sugestion;
		ShowTitleDesc(qType);
		Refresh ();
	}

	/// <summary>
	/// 刷新字数限制提示
	/// </summary>
	public void Update()
	{
		updateCharNums ();
	}
	public void updateCharNums()
	{
		// Only the BUG input is cut to 500 characters, so 520 characters become 500 and leave 0.
		// Inputs 1 to 3 are not cut, so 520 characters there give -20, and any id other than 0, 1
		// or 2 counts input 3.
		if(id == 0)
		{
			if(questionsInfo0.value.Length > 500)
			{
				questionsInfo0.value = questionsInfo0.value.Remove(500);
			}
			_curNums = maxNums - questionsInfo0.value.Length;
		}
		else if(id == 1)
		{
			_curNums = maxNums - questionsInfo1.value.Length;
		}
		else if(id == 2)
		{
			_curNums = maxNums - questionsInfo2.value.Length;
		}
		else
		{
			_curNums = maxNums - questionsInfo3.value.Length;
		}
		// Writes the count into template 1319 every frame; for example, 120 characters typed shows
		// 380.
		titleDesc.text = strd.Replace("{1}",_curNums.ToString());
	}
	public void ShowTitleDesc(QuestionType _curQue)
	{
		// Clears only the newly chosen category's title and body, while the other categories keep
		// their text.
		switch(_curQue)
		{
			case QuestionType.BUG:
				myTitle0.value = string.Empty;
				questionsInfo0.value = string.Empty;
				break;
			case QuestionType.Set:
				myTitle1.value = string.Empty;
				questionsInfo1.value = string.Empty;
				break;
			case QuestionType.Charge:
				myTitle2.value = string.Empty;
				questionsInfo2.value = string.Empty;
				break;
			case QuestionType.Sugestion:
				myTitle3.value = string.Empty;
				questionsInfo3.value = string.Empty;
				break;
		}
	}
}
