/*
 * Drives the account-and-password login screen. Start wires the login, register and server
 * buttons, turns the server popup's changes into a stored server id, and fills the fields from
 * PlayerPrefs. Refresh shows the name of AccountControl's current server. OnLoginClick checks both
 * fields and then starts the channel's login coroutine on AccountControl. The server id used at
 * login is always read from AccountControl at click time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginPanel : BasePanel
{
    public GameObject loginTween;
    public UIInput loginName;

    public UIInput loginPassword;
    public GameObject selectCommunity;

    public GameObject loginMessage;
    public GameObject registerMessage;

    public UISprite sptLogo;
    public GameObject titleObj0;
    public UILabel label_Server;
    public UITexture titleSprite;
    public GameObject BtnLogin;
    public GameObject BtnRegister;
	int serId;
	/// <summary>
	/// Set when the component is created, so it holds the list object that serList pointed to then.
	/// OnSelectionChange searches this list, while Refresh reads serList again each time.
	/// </summary>
	public List< ServerInfo > accCtl = AccountControl.GetInstance().serList;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(BtnLogin).onClick = delegate { OnLoginClick(); };
        UIEventListener.Get(BtnRegister).onClick = delegate { OnRegClick(); };
        // Opens ServersPanel through Server().
        ArenaPanel.Button(gameObject, "BtnServer").onClick = go => Server();
        loginPassword.inputType = UIInput.InputType.Password;
        // The server choice is the prefab's popup list.
        if (selectCommunity.GetComponent<UIPopupList>() == null) selectCommunity.AddComponent<UIPopupList>();
        EventDelegate.Add(selectCommunity.GetComponent<UIPopupList>().onChange, OnSelectionChange);
        // The empty default keeps the fields blank on a first launch. Show reloads the same keys
        // each time the panel appears.
        loginName.value = PlayerPrefs.GetString("loginName", string.Empty);
        loginPassword.value = PlayerPrefs.GetString("loginPassword", string.Empty);
    }

    public override IEnumerator Show()
    {
        NGUITools.SetActive(loginTween, true);
        PlayerTitle.GetInstance().HidePlayerTitle();
        loginName.value = PlayerPrefs.GetString("loginName");
        loginPassword.value = PlayerPrefs.GetString("loginPassword");

        yield break;
    }

    /// <summary>
    /// Finds the server whose Logicname equals the popup text and stores its Logicid both in serId
    /// and in PlayerPrefs "logicid". Every entry is checked, so when two servers share a name the
    /// last one wins. When no name matches, nothing changes.
    /// </summary>
    public void OnSelectionChange()
    {
        for (int i = 0; i < accCtl.Count; i++)
        {
            if (selectCommunity.GetComponent<UIPopupList>().value == accCtl [i].Logicname)
            {
                PlayerPrefs.SetInt("logicid",accCtl[i].Logicid);
				serId = accCtl[i].Logicid;
            }
        }
    }

    /// <summary>
    /// Turns a server status code into a text key: 1 gives "LoginSerHot", 2 "LoginSerNew", 3
    /// "LoginSerrecommend". Any other code returns null, so callers must handle a missing key.
    /// </summary>
    public string GetStatusStringName(int status)
    {
        switch (status)
        {
            case 1:
                return "LoginSerHot";
            case 2:
                return "LoginSerNew";
            case 3:
                return "LoginSerrecommend";
            default:
                return null;
        }
    }

	public void OnLoginClick()
	{
        // serId is overwritten with AccountControl's current server here, so the login uses that
        // id and not the one OnSelectionChange last stored.
        serId = AccountControl.GetInstance().currentServerId;
        // A blank name shows tip 50009 and a blank password shows tip 50010. The name is checked
        // first, and the password is checked only when the name is present.
        if (loginName.value == null || loginName.value.Equals(string.Empty))
        {
            TipManager.GetInstance().ShowTip(50009);
        }
        else if (loginPassword.value == null || loginPassword.value.Equals(string.Empty))
        {
            TipManager.GetInstance().ShowTip(50010);
        }
        else
        {
            // The Android_Sj channel goes through LoginSJ, and every other channel through Login.
            // Both get false as the last argument.
            if (AccountControl.Channel == ChannelType.Android_Sj)
            {
                StartCoroutine(AccountControl.GetInstance().LoginSJ(loginName.value, loginPassword.value, serId, false));
            }else
            {
                StartCoroutine(AccountControl.GetInstance().Login(loginName.value, loginPassword.value, serId, false));
            }
            // The music starts as soon as the coroutine is launched, before the login result is
            // known.
            AudioController.PlayMusic("LoadingBG");
        }
    }

    public void OnRegClick()
    {
        Debug.Log("OnRegClick");
        PanelManager.GetInstance().ShowPanel(Config.RegisterPanel, false);
    }

    public override void Refresh()
    {
        base.Refresh();

        for (int i = 0; i < AccountControl.GetInstance().serList.Count; i++)
        {
            ServerInfo si = AccountControl.GetInstance().serList[i];
            // The label changes only when some Logicid equals currentServerId. Otherwise it keeps
            // its old text.
            if(AccountControl.GetInstance().currentServerId == si.Logicid)
            {
                label_Server.text = si.Logicname;
            }
        }

        titleObj0.SetActive(true);
        if (titleSprite != null)
        {
            titleSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Swaps which message object is visible: the login message is hidden and the register message
    /// is shown.
    /// </summary>
    public void OnRegister()
    {
        NGUITools.SetActive(loginMessage, false);
        NGUITools.SetActive(registerMessage, true);
    }
   public void Server()
    {
        PanelManager.GetInstance().ShowPanel(Config.ServersPanel, false);
    }
}
