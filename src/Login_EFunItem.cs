/*
 * Start-screen login item for the EFun channel. Refresh shows the current server's name and state
 * and, once the SDK reports a login, shows the second-stage entry and hides the StartPanel
 * contents. StartGame sends a logged-in EFun user id to AccountControl, or otherwise opens the SDK
 * login. The static instance gives other code access to the last item that ran Awake.
 */
using UnityEngine;

public class Login_EFunItem : BaseLoginItem
{
    /// <summary>
    /// Overwritten in each Awake, so with several items it refers to the most recent one.
    /// </summary>
    public static Login_EFunItem instance;
    public GameObject SecondEnter;
    public GameObject Btn_SwitchAcount;
    public GameObject Allobj;

    public UILabel label_server;
    public UILabel label_state;

    //EFun
    public UILabel account;
    public void Awake()
    {
        instance = this;
    }
    public override void Refresh()
    {
        ServerInfo curserver = AccountControl.GetInstance().GetCurServerInfo();
        if (curserver != null)
        {
            label_server.text = curserver.Logicname;
            // The state text comes from Status2 through ServerItem.GetServerState.
            label_state.text = ServerItem.GetServerState(curserver.Status2);
        }
        //EFun二级界面
        if (AccountControl.GetInstance().IsLoginSdk)
        {
            SecondEnter.SetActive(true);
            StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
            Allobj.SetActive(true);
            panel.HideAll();
        }
        AccountRefresh();
    }

    public void StartGame()
    {
        //EFun渠道点击开始游戏
        if (AccountControl.Channel == ChannelType.Android_EFun)
        {
            Debug.Log("isLogin" + EFunState.isLogin + "userid" + EFunState.userid);
            // The server login needs both the SDK's login flag and a non-null user id. If either
            // is missing, the SDK login screen opens instead.
            if (EFunState.isLogin && EFunState.userid != null)
            {
                // The coroutine runs on GameManager, so it does not depend on this item's
                // GameObject staying active.
                GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().LoginEFun(EFunState.userid, AccountControl.instance.currentServerId));
            }
            else
            {
                EFunLogin();
            }
        }
    }

    public override void SelectServer()
    {
        StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
        panel.ToServer();
    }

    //EFun
    public void Login_Self()
    {
        // The channel is set first, so the later refresh and login code see the EFun channel.
        AccountControl.Channel = ChannelType.Android_EFun;
        StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
        Allobj.SetActive(false);
        panel.SetSelfLogin();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void EFunChangeAccount()
    {
        EFunGameSdk.Efun_ChangeAccount();
    }

    /// <summary>
    /// Auto login does the same as EFunLogin: it only opens the SDK login, and any server login
    /// happens later through StartGame.
    /// </summary>
    public override void AutoLogin()
    {
        EFunGameSdk.EfunLogin();
    }

    public void EFunLogin()
    {
        EFunGameSdk.EfunLogin();
    }

    public void AccountRefresh()
    {
        // The label is updated only on the EFun channel. The text comes from ConfigString entry
        // 998 when logged in and 1505 when not.
        if (AccountControl.Channel == ChannelType.Android_EFun)
        {
            //EFun
            if (EFunState.isLogin)
            {
                account.text = Config.ConfigString[998];
            }
            else
            {
                account.text = Config.ConfigString[1505];
            }
        }
    }
}
