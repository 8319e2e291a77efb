using System.Collections;
using UnityEngine;

/// <summary>
/// The first screen: the loading bar while the tables load, then the chosen server, the account
/// and the start button (the game's own sign-in), or an area's sign-in item.
/// </summary>
public class StartPanel : BasePanel
{
    public GameObject loadObj;
    public UISlider loadSlider;
    public UILabel loadLabel;

    public GameObject LoginObj;
    public GameObject languageObj;
    public GameObject selfLoginObj;
    public UILabel label_server;
    public UILabel label_state;
    public UILabel label_account;
    public GameObject BtnStart;
    public GameObject BtnServer;
    public GameObject BtnAccount;
    public GameObject BtnAnnounce;
    public GameObject BtnTerms;

    // The sign-in block of an area with its own accounts; none for the game's own sign-in.
    [HideInInspector]
    public BaseLoginItem loginItem;

    private bool isLoaded;

    public override IEnumerator Init()
    {
        UIEventListener.Get(BtnStart).onClick = delegate { OnStartGame(); };
        UIEventListener.Get(BtnServer).onClick = delegate { ToServer(); };
        UIEventListener.Get(BtnAccount).onClick = delegate { PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false); };
        UIEventListener.Get(BtnAnnounce).onClick = delegate { GameManager.GetInstance().goMainAnnounnce(); };
        UIEventListener.Get(BtnTerms).onClick = delegate { GameManager.GetInstance().ShowUsedTermsAgain(); };
        loadObj.SetActive(!isLoaded);
        LoginObj.SetActive(isLoaded);
        languageObj.SetActive(false);
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }

    public override void Refresh()
    {
        base.Refresh();
        ServerInfo server = AccountControl.GetInstance().GetCurServerInfo();
        label_server.text = server != null ? server.Logicname : string.Empty;
        label_state.text = server != null ? ServerItem.GetServerState(server.Status2) : string.Empty;
        label_account.text = PlayerPrefs.GetString("loginName", string.Empty);
        if (loginItem != null)
        {
            loginItem.Refresh();
        }
    }

    // pro is a percentage.
    public void SetLoadPro(int pro)
    {
        loadSlider.value = Mathf.Clamp01(pro / 100f);
        loadLabel.text = pro + "%";
    }

    // The tables are read: the bar gives way to the sign-in.
    public void ShowLogin()
    {
        isLoaded = true;
        loadObj.SetActive(false);
        LoginObj.SetActive(true);
        selfLoginObj.SetActive(loginItem == null);
        Refresh();
    }

    /// <summary>
    /// Signs in with the account saved on this device (to the login server only: the start button
    /// then enters the chosen server).
    /// </summary>
    public void AutoLogin()
    {
        if (loginItem != null)
        {
            loginItem.AutoLogin();
            return;
        }
        string loginName = PlayerPrefs.GetString("loginName", string.Empty);
        string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
        if (!string.IsNullOrEmpty(loginName))
        {
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().Login(loginName, loginPassword, AccountControl.GetInstance().currentServerId, false));
        }
    }

    // America signs in through its SDK's item.
    public void AutoDraviTraLogin()
    {
        AutoLogin();
    }

    // An area's item has signed in: the game's own account block is hidden.
    public void HideAll()
    {
        selfLoginObj.SetActive(false);
    }

    // The player picked the game's own accounts in an area's item.
    public void SetSelfLogin()
    {
        selfLoginObj.SetActive(true);
        LoginObj.SetActive(true);
    }

    public void ToServer()
    {
        PanelManager.GetInstance().ShowPanel(Config.ServersPanel, false);
    }

    public void OnStartGame()
    {
        string loginName = PlayerPrefs.GetString("loginName", string.Empty);
        if (string.IsNullOrEmpty(loginName))
        {
            PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false);
            return;
        }
        string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().Login(loginName, loginPassword, AccountControl.GetInstance().currentServerId, true));
    }
}
