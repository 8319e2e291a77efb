/*
 * Runs a login panel item offering VK, Facebook, Ucube, guest and saved-account login, and shows
 * one group of widgets or the other depending on whether an SDK login is already held. Each login
 * button first writes the static AccountControl.Channel, and StartGame and SwitchAccount later
 * branch on that value, so the last button pressed decides how the start button logs in. AutoLogin
 * reads the last login type from PlayerPrefs and replays the matching button handler. The server
 * login itself runs as AccountControl coroutines; this class only chooses which one to start and
 * with which stored credentials.
 */
using UnityEngine;

public class Login_RussItem : BaseLoginItem
{
    public GameObject FirstChannel;
    public GameObject SecondEnter;
    public GameObject Btn_SwitchAcount;
    public GameObject Allobj;

    public UILabel label_server;
    public UILabel label_state;
    /// <summary>
    /// Fills the server name and state labels only when a current server exists. It then shows
    /// SecondEnter or FirstChannel according to IsLoginSdk.
    /// </summary>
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

        // activeInHierarchy is false both when FirstChannel was just deactivated and when a parent
        // is inactive, so the switch-account button appears whenever the channel buttons are not
        // actually visible.
        if (FirstChannel.activeInHierarchy)
        {
            Btn_SwitchAcount.SetActive(false);
        }
        else
        {
            Btn_SwitchAcount.SetActive(true);
        }
    }

    /// <summary>
    /// For each SDK channel, a held SDK login with a non-empty access token starts the server login
    /// for currentServerId. Otherwise the SDK's own login is started instead, and the game does not
    /// start on this call.
    /// </summary>
    public void StartGame()
    {
        //SDK
        if (AccountControl.Channel == ChannelType.Android_VK)
        {
            if (AccountControl.GetInstance().IsLoginSdk && !string.IsNullOrEmpty(VkSdk.getAccessToken()))
            {
                GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().LoginVK(VkSdk.getAccessToken(), AccountControl.instance.currentServerId));
            }
            else
            {
                VkSdk.login();
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_FaceBook)
        {
            if (AccountControl.GetInstance().IsLoginSdk && !string.IsNullOrEmpty(FaceBookSdk.getAccessToken()))
            {
                GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().LoginFaceBook(FaceBookSdk.getAccessToken(), AccountControl.instance.currentServerId));
            }
            else
            {
                FaceBookSdk.login();
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_Ucube)
        {
            if (AccountControl.GetInstance().IsLoginSdk && !string.IsNullOrEmpty(UcubeSdk.getAccessToken()))
            {
                GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().LoginUcube(UcubeSdk.getAccessToken(), AccountControl.instance.currentServerId));
            }
            else
            {
                UcubeSdk.login();
                Debug.LogError(">>>>>>>>>>>ß");
            }
        }
        else
        {
            // Any other channel falls back to the name and password saved in PlayerPrefs. An empty
            // saved name opens LoginPanel instead.
            string loginName = PlayerPrefs.GetString("loginName", string.Empty);
            string loginPass = PlayerPrefs.GetString("loginPassword", string.Empty);
            if (loginName == null || loginName.Equals(string.Empty))
            {
                PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false);
            }
            else
            {
                // This coroutine runs on this component, unlike the SDK branches that run on
                // GameManager. Unity stops it if this item's GameObject is disabled or destroyed.
                StartCoroutine(AccountControl.GetInstance().Login(loginName, loginPass, AccountControl.GetInstance().currentServerId, true));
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
        // Guest login uses the same channel as self login, so a later StartGame takes the
        // PlayerPrefs credentials branch.
        AccountControl.Channel = ChannelType.Android_RusPrivaLor;
        string loginName = PlayerPrefs.GetString("loginName");
        // No saved name means this device has no guest account yet, so a new one is registered
        // under the id from FaceBookSdk.GetUUID.
        if (loginName == null || loginName.Equals(string.Empty))
        {
            string name = FaceBookSdk.GetUUID();
            // Each guest has a password of its own, saved with the account as any other is.
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().GuestRegist(name, System.Guid.NewGuid().ToString("N"), string.Empty));
        }
        else
        {
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().Login(loginName, PlayerPrefs.GetString("loginPassword"), AccountControl.GetInstance().currentServerId, true));
        }
    }

    public void Login_Self()
    {
        AccountControl.Channel = ChannelType.Android_RusPrivaLor;
        StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
        // Hides this item's widgets and lets the start panel switch to its own login form, then
        // redraws the current panel.
        Allobj.SetActive(false);
        panel.SetSelfLogin();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void Login_Fb()
    {
        AccountControl.Channel = ChannelType.Android_FaceBook;
        FaceBookSdk.login();
    }

    public void Login_VK()
    {
        AccountControl.Channel = ChannelType.Android_VK;
        VkSdk.login();
    }

    public void Login_Ucube()
    {
        AccountControl.Channel = ChannelType.Android_Ucube;
        UcubeSdk.login();
    }

    /// <summary>
    /// Only the VK and Facebook channels get an SDK logout. Every channel has IsLoginSdk cleared,
    /// so the next Refresh shows the channel buttons again and hides the switch-account button.
    /// </summary>
    public void SwitchAccount()
    {
        if (AccountControl.Channel == ChannelType.Android_VK)
        {
            VkSdk.LoginOut();
        }
        else if (AccountControl.Channel == ChannelType.Android_FaceBook)
        {
            FaceBookSdk.LoginOut();
        }
        AccountControl.GetInstance().IsLoginSdk = false;

        Allobj.SetActive(true);
        StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
        panel.HideAll();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public override void AutoLogin()
    {
        // LastLoginType stores a ChannelType as an int. A value that matches none of the four
        // cases starts no login.
        int key = PlayerPrefs.GetInt("LastLoginType", 0);

        switch ((ChannelType)key)
        {
            case ChannelType.Android_FaceBook:
                Login_Fb();
                break;
            case ChannelType.Android_VK:
                Login_VK();
                break;
            case ChannelType.Android_RusPrivaLor:
                AccountControl.Channel = ChannelType.Android_RusPrivaLor;
                string loginName = PlayerPrefs.GetString("loginName", string.Empty);
                string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
                // Auto-login happens only when a name was saved. It passes false as the last
                // argument, whereas StartGame passes true.
                if (!string.IsNullOrEmpty(loginName))
                {
                    StartCoroutine(AccountControl.GetInstance().Login(loginName, loginPassword, AccountControl.instance.currentServerId, false));
                }
                break;
            case ChannelType.Android_Ucube:
                Login_Ucube();
                break;
        }
    }
}
