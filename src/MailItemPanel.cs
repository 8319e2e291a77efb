/*
 * Panel with title and text labels whose Refresh and DelMail do nothing; GoBack returns to the
 * previous window through PanelManager.
 */
using System;
using UnityEngine;

public class MailItemPanel : BasePanel
{
	
	public UILabel titelLabel;
	public UILabel textLabel;	

	private MailController mailcontroller;


	private void Start()
	{
		// Caches the mail handler once the panel starts.
		mailcontroller = (MailController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL);
	}
    public override void Refresh()
    {
        
    }
    #region Action


    private void DelMail()
    {

    }

    /// <summary>
    /// 返回消息界面。
    /// </summary>
    private void GoBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    


    #endregion
}
