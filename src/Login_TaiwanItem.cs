/*
 * Shows the same two widget groups as the other login items, but signs in through the MilaNor
 * account held by SJSdk, which is either a Facebook account or a MilaNor name and password.
 * StartGame picks the Facebook or name-and-password server login from that account's platform, and
 * SwitchAccount drops the account and the SDK flag. LoginFacebook uses the isLogin flag, which a
 * two-second coroutine clears, so repeated taps are ignored. AutoLogin chooses its route from the
 * MilaNorLoginPlatformID key in PlayerPrefs and then calls the base AutoLogin.
 */
using UnityEngine;
using System.Collections;

public class Login_TaiwanItem : BaseLoginItem
{
    public GameObject FirstChannel;
    public GameObject SecondEnter;
    public GameObject Btn_SwitchAcount;
    public GameObject Allobj;

    public UILabel label_server;
    public UILabel label_state;
    /// <summary>
    /// True for two seconds after a Facebook login tap. While it is true, further taps do nothing.
    /// </summary>
    private bool isLogin = false;

    public override void Refresh()
    {
        ServerInfo curserver = AccountControl.GetInstance().GetCurServerInfo();
        if (curserver != null)
        {
            label_server.text = curserver.Logicname;
            label_state.text = ServerItem.GetServerState(curserver.Status2);
        }
        if (AccountControl.GetInstance().IsLoginSdk)
        {
            SecondEnter.SetActive(true);
            FirstChannel.SetActive(false);
            StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
            Allobj.SetActive(true);
            panel.HideAll();
        }
        else
        {
            SecondEnter.SetActive(false);
            FirstChannel.SetActive(true);
        }

        if (FirstChannel.activeInHierarchy)
        {
            Btn_SwitchAcount.SetActive(false);
        }
        else
        {
            Btn_SwitchAcount.SetActive(true);
        }
    }

    public void StartGame()
    {
        MilaNorAccount milanorAccount = SJSdk.GetInstance().milaNorAccount;

        // Without an SJSdk account or with an empty account name, the player is sent to
        // LoginPanel.
        if (milanorAccount == null || milanorAccount.accountName.Equals(string.Empty))
        {
            PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false);
        }
        else
        {
            // A Facebook account logs in with its name only. Every other platform also sends the
            // stored password.
            if (milanorAccount.platformID == MilaNorPlatformID.FB)
            {
                StartCoroutine(AccountControl.GetInstance().LoginFaceBookSJ(milanorAccount.accountName, AccountControl.GetInstance().currentServerId));
            }
            else
            {
                StartCoroutine(AccountControl.GetInstance().LoginSJ(milanorAccount.accountName, milanorAccount.password, AccountControl.GetInstance().currentServerId, true));
            }
        }
    }

    public override void SelectServer()
    {
        StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
        panel.ToServer();
    }

    public void Login_Guest()
    {
        string loginName = PlayerPrefs.GetString("loginName");
        if (loginName == null || loginName.Equals(string.Empty))
        {
            string name = FaceBookSdk.GetUUID();
            // Each guest has a password of its own, saved with the account as any other is.
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().GuestRegist(name, System.Guid.NewGuid().ToString("N"), string.Empty));
        }
        else
        {
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().Login(loginName, PlayerPrefs.GetString("loginPassword"), AccountControl.GetInstance().currentServerId, true)); //选服后再登入
        }
    }

    public void Login_Self()
    {
        // This version only opens LoginPanel. It does not set a channel or hide any widgets.
        PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false);
    }

    public void LoginFacebook()
    {
        if (!isLogin)
        {
            isLogin = true;
            // Shows a loading display before handing control to SJSdk's Facebook login.
            LoadingControl.GetInstance().StartLoading(0, false, 1f);
            Debug.Log("LoginFacebook!");
            SJSdk.GetInstance().curMilaNorPlatformID = MilaNorPlatformID.FB;
            SJSdk.GetInstance().LoginFaceBook();
            // The reset runs on GameManager, so isLogin is still cleared if this item is disabled
            // during the wait.
            GameManager.GetInstance().StartCoroutine(LoginDelay());
        }
    }

    public IEnumerator LoginDelay()
    {
        yield return new WaitForSeconds(2);
        isLogin = false;
    }

    public void SwitchAccount()
    {
        if (SJSdk.GetInstance().milaNorAccount != null)
        {
            // Only Facebook accounts need a FaceBookSdk logout. The account is cleared for every
            // platform.
            if (SJSdk.GetInstance().milaNorAccount.platformID == MilaNorPlatformID.FB)
            {
                FaceBookSdk.LoginOut();
            }
            SJSdk.GetInstance().milaNorAccount = null;
        }

        AccountControl.GetInstance().IsLoginSdk = false;

        Allobj.SetActive(true);
        StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
        panel.HideAll();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public override void AutoLogin()
    {
        // When the key is unset it defaults to 1, which leads to a MilaNor login with the
        // PlayerPrefs name and password. Any other value is cast to a platform id and goes to the
        // Facebook login.
        int key = PlayerPrefs.GetInt("MilaNorLoginPlatformID", 1);
        if (key == 1)
        {
            string loginName = PlayerPrefs.GetString("loginName", string.Empty);
            string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
            if (!string.IsNullOrEmpty(loginName))
            {
                SJSdk.GetInstance().curMilaNorPlatformID = MilaNorPlatformID.MilaNor;
                GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().LoginSJ(loginName, loginPassword, AccountControl.instance.currentServerId, false));
            }
        }
        else
        {
            SJSdk.GetInstance().curMilaNorPlatformID = (MilaNorPlatformID)(byte)key;
            SJSdk.GetInstance().LoginFaceBook();
        }

        // The base AutoLogin runs after either branch has started its login.
        base.AutoLogin();
    }
}
