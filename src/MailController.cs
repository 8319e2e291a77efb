/*
 * Keeps the player's mail list in memory, together with the mail being viewed (CheckMail) and a
 * count of new mails. MailAction feeds it parsed server replies, and each update asks PanelManager
 * to redraw the current panel. Deletion requests go out through MailAction, and the list changes
 * only when the server confirms.
 */
using System;
using System.Collections.Generic;


public class MailController : IHandler
{
	private Player player;
	//全部邮件
	private List<MailInfo> allMailList = new List<MailInfo>();
	//查看类控制
	public MailInfo CheckMail = null;
    public int newMailCount = 0;

    /// <summary>
    /// Shown by MailPanel as the denominator of its count label.
    /// </summary>
    public static int MaxCount = 50;

    /// <summary>
    /// True when the server reported new mail or any stored mail still has ReadType 0.
    /// </summary>
    public bool newMail
    {
        get
        {
            if (newMailCount > 0)
            {
                return true;
            }
            else
            {
                foreach (MailInfo mail in allMailList)
                {
                    if (mail.ReadType == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }

    public HandlerType GetHanderType()
	{
		return HandlerType.MAIL;
	}

	public void Init(Player tPlayer)
	{
		player = tPlayer;
		// Outside demo mode, this handler reports loading step 0 as done.
		if(!GameManager.GetInstance().IsDemo)
		LoadingControl.GetInstance().EndLoading(0);
	}

	public bool IsEnd()
	{
		return true;	
	}

  	#region Action

	public void OnApplyMail(List<MailInfo> list)
	{
		// Keeps the given list by reference, dropping any full bodies loaded earlier.
		allMailList = list;

		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void OnReadMail(MailInfo mailInfo)
	{
		for (int i = 0; i < allMailList.Count; i++)
		{
			if (allMailList[i].MailID == mailInfo.MailID)
			{
				// Swaps in the full copy so later opens find isHaveAll set; a mail not in the list
				// is still shown through CheckMail.
				allMailList[i] = mailInfo;
				break;
			}
		}
		CheckMail = mailInfo;
		MailPanel mailPanel = (MailPanel)PanelManager.GetInstance().GetPanel(Config.MailPanel);
		if (mailPanel != null)
		{
			mailPanel.ShowMail();
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}


    public void OnApplyNewMail(int newCount)
    {
        newMailCount = newCount;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }	

	public void ApplyDeleteMail()
	{
		// Requires CheckMail to be set; type 1 mails are refused with a tip instead of being sent
		// for deletion.
		if(CheckMail.type!=1)
		{
            MailAction.GetInstance().ApplyDeleteMail(CheckMail.MailID);
		}
		else
		{
            TipManager.GetInstance().ShowTip(50019);
		}
	}

	public void OnApplyDeleteMail(int mailId)
	{
		foreach(MailInfo mailInfo in allMailList)
		{
			if(mailInfo.MailID == mailId)
			{
				RemoveMail(mailInfo);
				break;
			}
		}
		CheckMail = null;
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	#endregion
	
	#region IControl
	public List<MailInfo> GetMailByType(MailChannel.MailType mailType)
	{
		List<MailInfo> mailInfoList = new List<MailInfo>();
		foreach (MailInfo temp in allMailList)
		{
			if (temp.type == (int)mailType)
			{
				mailInfoList.Add(temp);
			}
		}

		return mailInfoList;
	}

	public List<MailInfo> GetMailList()
	{
		// Returns the live list, so callers that change it change the controller's state.
		return allMailList;
	}

	public	MailInfo GetMail(int mailId)
	{
		foreach(MailInfo mail in allMailList)
		{
			if(mail.MailID == mailId)
			{
				return mail;
			}
		}
		return null;
	}

	public void RemoveMail(MailInfo mailInfo)
	{
		allMailList.Remove(mailInfo);
	}
	#endregion
}
