/*
 * Mail screen with a tabbed list view and a detail view that share one panel. Init wires the
 * buttons, tabs, scroll list and five reusable award slots. Show then requests the list, and the
 * reply reaches MailController, whose redraw calls Refresh to fill the list for the current tab.
 * Clicking a row sets CheckMail and calls OpenMailOnClick, which fetches the full mail or reuses
 * the loaded one; both paths end in ShowMail and RefreshDetail. Claiming, deleting and switching
 * tabs return to the list through RetuenMailList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MailPanel : BasePanel
{

	/// <summary>
	/// Set in Init; GetInstance returns null until then.
	/// </summary>
	private static MailPanel instance;
	
	public GameObject itemTabel;
	public GameObject MailDetail;
	public UILabel TitleLabel;
	public UILabel TextLabel;
	public UILabel SenderLabel;
	public GameObject BtnFun;
	public UILabel BtnFun_sprite;
	public UILabel MailCountLabel;
	private List<MailItem> ItemList = new List<MailItem>();

	private List<GameObject> Goods = new List<GameObject>();
    /// <summary>
    /// Tab buttons in the order System, Attack, Defense; SelectMailChannel depends on this order.
    /// </summary>
    public GameObject[] mailChannel = new GameObject[3];

    public MailTable curMailType = MailTable.System;

	public MailInfo CurrentMail;
	
	public GameObject revengeButton;

	/// <summary>
	/// Clip panel position and offset handed to Wrap_Mail in InitList.
	/// </summary>
	private Vector3 localPos = new Vector3(-37f, 102f, 0f);
	private Vector2 offset = new Vector2(0, 0);
	MailController mailcontroller
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL) as MailController;
		}
	}
	#region Control


	public static MailPanel GetInstance()
	{

		return instance;
	}
	
	void OnEnable()
	{
		if(GetComponent<Animation>())
		{
			GetComponent<Animation>().Play();
		}
	}
	
	public override IEnumerator Show()
	{
		// The base show runs first, so the panel is active before the list request goes out.
		yield return GameManager.GetInstance().StartCoroutine(base.Show());
		ApplyMail();
		yield break;
	}
	
	public override IEnumerator Init()
	{
		yield return GameManager.GetInstance().StartCoroutine(base.Init());
		// Set after the base Init, so MailItem clicks work only once this has run.
		instance = this;
		if (!awardBtn.GetComponent<BoxCollider>()) awardBtn.AddComponent<BoxCollider>();
		if (!awardGrid.GetComponent<UIGrid>()) awardGrid.AddComponent<UIGrid>();
		UIEventListener.Get(awardBtn).onClick = go => GetAward();
		UIEventListener.Get(buttonDelete).onClick = go => OnDeleteMail();
		UIEventListener.Get(revengeButton).onClick = go => OnRevenge();
		foreach (GameObject channel in mailChannel)
		{
			// Each tab gets a toggle and the same click handler; the first tab starts selected.
			if (!channel.GetComponent<UIToggle>()) channel.AddComponent<UIToggle>();
			UIEventListener.Get(channel).onClick = SelectMailChannel;
		}
		mailChannel[0].GetComponent<UIToggle>().value = true;
		ArenaPanel.Button(gameObject, "BtnClose").onClick = go => ReturnOnClick();
		ArenaPanel.Button(mailListObj, "BtnChoseAll").onClick = go => ChoseAllMail();
		ArenaPanel.Button(mailListObj, "BtnGetAll").onClick = go => GetAll();
		InitList();
		// Keeps the row components the wrap list created, so ChoseAllMail can set their toggles.
		foreach (GameObject item in Wrap_Mail.GetItemList()) ItemList.Add(item.GetComponent<MailItem>());
		MailDetail.SetActive(false);
		// Saved scroll position and clip range; SelectMailChannel restores the position when tabs
		// change.
		Pos = itemTabel.transform.parent.position;
		ClipPos = itemTabel.transform.parent.GetComponent<UIPanel>().clipRange;
		currencyOrItemPrb = ResManager.LoadExist(Config.ComponentItemPath + Config.CurrencyOrItem) as GameObject;
		// Exactly five award slots exist, so RefreshDetail shows no more than five attachments.
		for (int i = 0; i < 5; i++)
		{
			GameObject temp = NGUITools.AddChild(awardGrid, currencyOrItemPrb);
			CurrencyOrItem item = temp.GetComponent<CurrencyOrItem>();
			awardList.Add(item);
		}
		yield break;
	}

	public override void Refresh()
	{
		base.Refresh();
		// With the detail open, only a cleared CheckMail changes anything: the detail is hidden
		// and the repeated call takes the list branch.
		if (MailDetail.activeSelf)
		{
			if (mailcontroller.CheckMail == null)
			{
				MailDetail.SetActive(false);
				Refresh();
				return;
			}
		}
		else
		{
			NGUITools.SetActive(MailDetail, false);
			NGUITools.SetActive(mailListObj, true);

			List<MailInfo> mailList = mailcontroller.GetMailList();
            // Recounts unread mail from the list, replacing the server's new-mail count.
            mailcontroller.newMailCount = 0;
            foreach (MailInfo temp in mailList)
            {
                if (temp.ReadType == 0)
                {
                    mailcontroller.newMailCount++;
                }
            }
			Wrap_Mail.ReSet();
			// The Attack and Defense tabs show only those types. The System tab shows every other
			// type, so types 0, 1 and 5 all land there.
			List<MailInfo> tabList = curMailType == MailTable.Attack ? mailcontroller.GetMailByType(MailChannel.MailType.Attack)
				: curMailType == MailTable.Defense ? mailcontroller.GetMailByType(MailChannel.MailType.Defense)
				: mailList.FindAll(m => m.type != (int)MailChannel.MailType.Attack && m.type != (int)MailChannel.MailType.Defense);
			Wrap_Mail.RefreshData(tabList, "SetItemValue");
			// Counts all mail, not just the current tab, for example "37/50".
			MailCountLabel.text = mailList.Count.ToString() + "/" + MailController.MaxCount;
		}
	}

	#endregion

	#region Action
	#region View

	private void InitList()
	{
		Wrap_Mail.Init(Config.MailItem, 10);
		Wrap_Mail.SetClipPanelPos(localPos, offset);

	}

	private void ReturnOnClick()
	{
		mailcontroller.CheckMail = null;
		PanelManager.GetInstance().ShowPanel(Config.PlayerPanel, false, false);
	}

	public override void Destory()
	{
		base.Destory();
	}
	#endregion
	#endregion




	/// <summary>
	/// 查看邮件
	/// </summary>
	public void OpenMailOnClick()
	{

		MailInfo mail = mailcontroller.CheckMail;
		CurrentMail = mail;
		mailController.CheckMail = mail;
		// Marks the mail read locally before any server reply arrives.
		mail.ReadType = 1;
		// The first open of a summary mail asks the server for the full body; a mail already
		// loaded goes straight to OnReadMail, which shows it without a request.
		if (!mail.isHaveAll)
		{
			MailAction.GetInstance().ReadMail(mail.MailID); //首次打开
		}
		else
		{
			mailController.OnReadMail(mail);   //本地打开
		}
	}

	public GameObject awardGrid;
	private List<CurrencyOrItem> awardList = new List<CurrencyOrItem>();
	private GameObject currencyOrItemPrb;
	public GameObject awardObj;
	public UILabel itemLabel;
	public GameObject awardBtn;
    Vector3 Pos;
    Vector4 ClipPos;

    // 邮件详细信息处理。
    public void RefreshDetail()
	{
		MailInfo mail = mailController.CheckMail;
		if (mail != null)
		{
			// Type 1 mails hide the delete button, matching the refusal in
			// MailController.ApplyDeleteMail.
			if (mail.type == 1)
			{
				buttonDelete.SetActive(false);
			}
			else
			{
				buttonDelete.SetActive(true);
			}
		}
		Player player = GameManager.GetInstance().GetPlayer();
		// Picks the caption config text for type 1, for the Attack type, or for whether the player
		// is the attacker or the defender; otherwise the caption keeps its previous text.
		if (mail.type == 1)
		{
			itemLabel.text = Config.ConfigString[146];
		}
		else if (mail.type == (int)MailChannel.MailType.Attack)
		{
			itemLabel.text = Config.ConfigString[649];
		}
		else if (mail.AtkID == GameManager.GetInstance().GetPlayer().id)
		{
			itemLabel.text = Config.ConfigString[140];
		}
		else if (mail.DefID == GameManager.GetInstance().GetPlayer().id)
		{
			itemLabel.text = Config.ConfigString[143];
		}
		TitleLabel.text = mail.mailTitle.GetTip();
		if (mail.type == (int)MailChannel.MailType.Attack)
		{
			// Attack mail text fills the {A} placeholder with the attacker's name and {B} with the
			// exploit value.
			if (mail.mailText.GetTip() != null)
			{
				string ppp = mail.mailText.GetTip();
				ppp = ppp.Replace("{A}", mail.AtkName);
				TextLabel.text = ppp.Replace("{B}", mail.exploit + "");
			}
		}
		else
		{
			TextLabel.text = mail.mailText.GetTip();
		}
		List<Currency> resource = mail.currencyList;
		List<BackpackData> items = mail.itemList;
		if (resource.Count > 0 || items.Count > 0)
		{
			NGUITools.SetActive(this.awardObj, true);

			// Currencies fill slots first and items follow. Example: 2 currencies and 4 items use
			// slots 0-1 for the currencies and 2-4 for the first three items; the fourth item has
			// no slot.
			for (int ii = 0; ii < resource.Count; ii++)
			{
				if (ii < awardList.Count)
				{
					NGUITools.SetActive(this.awardList[ii].gameObject, true);
					this.awardList[ii].SetItem(resource[ii]);
				}
			}
			int num = resource.Count;
			for (int i = num; i < items.Count + num; i++)
			{
				if (i < awardList.Count)
				{
					NGUITools.SetActive(this.awardList[i].gameObject, true);
					this.awardList[i].SetItem(items[i - num]);
				}
			}

			num += items.Count;

			// Slots past the last attachment are hidden, so none keep a previous mail's contents.
			for (int i = num; i < awardList.Count; i++)
			{
				NGUITools.SetActive(this.awardList[i].gameObject, false);
			}
			awardGrid.GetComponent<UIGrid>().Reposition();

			// Only type 1 mail gets a claim button, and its collider is off once isGetAward is 1.
			if (mail.type == 1)
			{
				if (mail.isGetAward == 1)
				{
					awardBtn.GetComponent<BoxCollider>().enabled = false;
				}
				else
				{
					awardBtn.GetComponent<BoxCollider>().enabled = true;
				}
				// Turning the button off and on again re-runs its enable handlers.
				NGUITools.SetActive(awardBtn, false);
				NGUITools.SetActive(awardBtn, true);
				
			}
			else
			{
				NGUITools.SetActive(awardBtn, false);
			}
		}
		else
		{
			NGUITools.SetActive(awardObj, false);
		}
		if (mail.type == (int)MailChannel.MailType.Attack)
		{
			NGUITools.SetActive(revengeButton, true);
		}
		else
		{
			NGUITools.SetActive(revengeButton, false);
		}
	}

	/// <summary>
	/// 打开邮件界面。
	/// </summary>
	public void ShowMail()
	{
		NGUITools.SetActive(MailDetail, true);
		if (GetComponent<Animation>())
		{
			GetComponent<Animation>().Play("ShowMailDetail");
		}
		RefreshDetail();
	}


	/// <summary>
	/// 删除邮件请求
	/// </summary>
	public void OnDeleteMail()
	{
		mailcontroller.ApplyDeleteMail();
	}

	/// <summary>
	/// 回到消息界面
	/// </summary>
	public void RetuenMailList()
	{
		MailDetail.SetActive(false);
		itemTabel.SetActive(true);
		Refresh();
	}

    /// <summary>
    /// 选择邮件类型
    /// </summary>
    /// <param name="sender"></param>
    public void SelectMailChannel(GameObject sender)
    {
		// Resets the scroll view to its start, so the new tab opens at the top.
		UIPanel _panel = itemTabel.transform.parent.GetComponent<UIPanel>();
		_panel.clipOffset = Vector2.zero;
		itemTabel.transform.parent.position = Pos;
        if (sender == mailChannel[0])
        {
            curMailType = MailTable.System;
        }
        else if (sender == mailChannel[1])
        {
            curMailType = MailTable.Attack;
        }
        else
        {
            curMailType = MailTable.Defense;
        }
        // Requests a fresh list; RetuenMailList below draws the current data at once, and the
        // reply redraws again.
        MailAction.GetInstance().ApplyMail();
        foreach (GameObject item in mailChannel)
        {
            // Only the clicked tab stays selected.
            if (item == sender.gameObject)
            {
                item.GetComponent<UIToggle>().value = true;
            }
            else
            {
                item.GetComponent<UIToggle>().value = false;
            }
        }
        RetuenMailList();
    }

	#region 一键领取

	public GameObject mailListObj;
	//全部邮件gameobject
	public GameObject buttonDelete;

	public Tools_UIWrapContent Wrap_Mail;

	private bool IsAll = false;

	public void ChoseAllMail()
	{
		// Each press flips between selecting and clearing all visible rows.
		IsAll = !IsAll;
		foreach (MailItem item in ItemList)
		{
			if (item.gameObject.activeSelf)
			{
				item.toggle.value = IsAll;
			}
		}
	}

	public void GetAll()
	{
		// Sends the claim-all request only when at least one mail is stored.
		if (mailController.GetMailList().Count > 0)
		{
			MailAction.GetInstance().ApplyGetRewardAll();
		}
	}

	public void GetAward()
	{
		// Hides the detail before the claim request; the reply removes the mail and returns to the
		// list.
		MailDetail.SetActive(false);
        MailAction.GetInstance().GetMailAward(mailController.CheckMail.MailID);
    }

    #endregion

    #region Action

    public void ApplyMail()
    {
        MailAction.GetInstance().ApplyMail();
    }

    #endregion

    #region Call Back
    public void OnRevenge()
    {
        // Starts a fight against the attacker of the mail being viewed.
        militaryRankController.ApplyFight(mailController.CheckMail.AtkID);
	
    }
	public enum MailTable
	{
		System,
		Attack,
		Defense,
		/// <summary>
		/// MilitaryRank has the value 4, skipping 3, and SelectMailChannel never selects it.
		/// </summary>
		MilitaryRank = 4,
	}

	MilitaryRankController militaryRankController
	{
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController; }
	}

	MailController mailController
	{
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL) as MailController; }
	}
    #endregion
}
