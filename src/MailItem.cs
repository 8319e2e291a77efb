/*
 * Shows one mail in the list with a new or opened icon, its title and its time, and opens the mail
 * when clicked.
 */
using UnityEngine;

public class MailItem : MonoBehaviour,IItemValue
{
	private const string openMail = "YJ_2";
	private const string newMail = "YJ_1";
	
	public UISprite neworold;
	public UILabel titelLabel;
	public UILabel TimeLabel;
    public UILabel NameLabel;
    public GameObject RevengeBtn;
	private MailInfo mail;
    MailController mailcontroller
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL) as MailController;
        }
    }
	public UISprite opened;
    public UIToggle toggle;
    public int ID;
    public bool IsSelect = false;
	
//				刷新
	private void Refresh()
	{
        Player player=GameManager.GetInstance().GetPlayer();
        // ReadType 0 shows the new marker and icon, and 1 shows the opened icon; any other value
        // leaves both as they were.
        if (mail.ReadType == 0)
		{
            neworold.gameObject.SetActive(true);
			opened.spriteName = newMail;
		}
		else if(mail.ReadType == 1)
		{
            neworold.gameObject.SetActive(false);
			opened.spriteName = openMail;
		}
		titelLabel.text = mail.mailTitle.GetTip();
        TimeLabel.text = mail.time;
	}
	//				点击
	private void OnClick()
	{
		// CheckMail must be set first, because MailPanel.OpenMailOnClick reads it to decide
		// whether to fetch or show the mail. This also needs the panel instance that
		// MailPanel.Init sets.
		mailcontroller.CheckMail = mail;
		MailPanel.GetInstance().OpenMailOnClick();
	}
    private void OnRevenge()
    {
        Debug.LogError("我要报仇");
    }
    #region IItemValue 成员
    public void SetItemValue(object item)
    {
        mail = (MailInfo)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return mail;
    }
    #endregion
}
