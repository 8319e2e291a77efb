/*
 * Handles server lookup, the region of the sales channel, the list of saved accounts, sign-in with
 * a channel token, and sign-out. The token sign-ins share one path. Each one posts a form to the
 * login server and splits the comma-separated reply. On success it fills udid, uri, mess and the
 * account fields, then waits on LoginLoginServer. ReLogin resets that same shared state (udid,
 * IsLoginSdk) before it brings the start panel back. All of these coroutines yield on WWW requests
 * or on other coroutines, so each one resumes only after the step it waits on has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameClientNet;

public partial class AccountControl
{
    // Recent accounts kept on the device, newest first.
    public const int MaxSavedUsers = 5;

    /// <summary>
    /// Starts the connection and then yields one frame at a time while NetManager reports it is
    /// still connecting. The caller resumes once the attempt is over, whether it succeeded or
    /// failed, so the caller has to check the result itself.
    /// </summary>
    public IEnumerator ConnectServer(string ip, ushort port, int type)
    {
        NetManager.GetInstance().ConnectServer(ip, port, type);
        while (NetManager.GetInstance().IsConnecting())
        {
            yield return null;
        }
    }

    // The region the channel publishes in; the game's own channels are China's.
    public AreaType GetAreaType()
    {
        switch (Channel)
        {
            case ChannelType.Android_VK:
            case ChannelType.IOS_VK:
            case ChannelType.Android_Ucube:
            case ChannelType.Android_RusChengYou:
            case ChannelType.Android_FaceBook:
            case ChannelType.IOS_Facebook:
                return AreaType.Russian;
            case ChannelType.Android_DraviTra:
            case ChannelType.Android_DraviTraFB:
                return AreaType.America;
            case ChannelType.Android_Sj:
            case ChannelType.Android_SjFB:
            case ChannelType.Android_EFun:
                return AreaType.Formosa;
            case ChannelType.Android_LanGang:
                return AreaType.Korea;
            default:
                return AreaType.China;
        }
    }

    /// <summary>
    /// Channel is read here from a static method, so it is one value shared by every
    /// AccountControl.
    /// </summary>
    public static int GetCustomChannel()
    {
        return (int)Channel;
    }

    public ServerInfo GetServerInfo(int id)
    {
        // Linear search by Logicid that returns the first match. It returns null when no server
        // has that id, so GetCurServerInfo also returns null for an unknown currentServerId.
        foreach (ServerInfo info in serList)
        {
            if (info.Logicid == id)
            {
                return info;
            }
        }
        return null;
    }

    public ServerInfo GetCurServerInfo()
    {
        return GetServerInfo(currentServerId);
    }

    /// <summary>
    /// Remembers the account in the device's list of recent accounts (PlayerPrefs "UserInfo":
    /// "name|password" joined by ';').
    /// </summary>
    public void SaveUserInfo(string name, string password)
    {
        // The new entry goes first. Stored entries with the same name are dropped, so an account
        // appears only once. The count check keeps the total at MaxSavedUsers. With a,b,c,d,e
        // saved, saving f gives f,a,b,c,d. Saving c gives c,a,b,d,e.
        List<string> users = new List<string>();
        users.Add(name + "|" + password);
        foreach (string user in PlayerPrefs.GetString("UserInfo", string.Empty).Split(';'))
        {
            // Splitting an empty stored string yields one empty piece, and that piece is skipped
            // here.
            if (!string.IsNullOrEmpty(user) && !user.Split('|')[0].Equals(name) && users.Count < MaxSavedUsers)
            {
                users.Add(user);
            }
        }
        // PlayerPrefs.Save writes the list out at once rather than waiting for the application to
        // exit.
        PlayerPrefs.SetString("UserInfo", string.Join(";", users.ToArray()));
        PlayerPrefs.Save();
    }

    // Login reply field 5: the channel ids bound to the account, joined by '#'; field 6 the token.
    public void GetBangdingInfo(string[] strList)
    {
        // The list is cleared first, so a reply without field 5 leaves no bound channels. Pieces
        // that are not numbers, and zeros, are skipped. For example, "3#0#x#7" gives 3 and 7.
        BdingChannel.Clear();
        if (strList.Length > 5)
        {
            foreach (string s in strList[5].Split('#'))
            {
                int channel;
                if (int.TryParse(s, out channel) && channel != 0)
                {
                    BdingChannel.Add(channel);
                }
            }
        }
        if (strList.Length > 6)
        {
            // When the reply has no field 6, BangdingToken keeps whatever value it held before.
            BangdingToken = strList[6];
        }
    }

    // The channel's SDK asked to leave the game.
    public void OnExit()
    {
        // The connection is closed before quitting.
        NetManager.GetInstance().CloseNet();
        Application.Quit();
    }

    /// <summary>
    /// Signs out: drops the connection, the player and every panel, and shows the start panel's
    /// sign-in again.
    /// </summary>
    public IEnumerator ReLogin()
    {
        // The connection and the player go first, then the guide, then the sign-in state. Only
        // after that are all panels cleared and unloaded, and the start panel is shown again.
        NetManager.GetInstance().CloseNet();
        GameManager.GetInstance().ClearPlayer();
        if (GuidePanel.GetInstance() != null)
        {
            NGUITools.Destroy(GuidePanel.GetInstance().gameObject);
        }
        udid = 0;
        IsLoginSdk = false;
        // Yielding the started coroutine makes this one wait until the panels are cleared before
        // the start panel is loaded.
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.StartPanel, false, true));
        StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
        // The cast gives null when the panel is missing or is not a StartPanel, and then no
        // sign-in is shown.
        if (panel != null)
        {
            panel.ShowLogin();
        }
    }

    // The publisher's own accounts use the game's account interfaces.
    public IEnumerator LoginSJ(string name, string password, int id, bool loginLogicServer)
    {
        yield return StartCoroutine(Login(name, password, id, loginLogicServer));
    }

    public IEnumerator RegistSJ(string name, string password, bool loginLogicServer)
    {
        // Goes on to the login server only when the caller asks for it and udid is nonzero after
        // Regist.
        yield return StartCoroutine(Regist(name, password));
        if (loginLogicServer && udid != 0)
        {
            yield return StartCoroutine(LoginLoginServer());
        }
    }

    public IEnumerator LoginFaceBookSJ(string userId, int id)
    {
        // The token sign-ins differ only in the interface they post to and the name of the field.
        // This one sends a user id where the others send a token.
        yield return StartCoroutine(LoginWithToken(Config.LoginInterfaceFB, "userId", userId, id));
    }

    public IEnumerator LoginFaceBook(string token, int id)
    {
        yield return StartCoroutine(LoginWithToken(Config.LoginInterfaceFB, "token", token, id));
    }

    public IEnumerator LoginVK(string token, int id)
    {
        yield return StartCoroutine(LoginWithToken(Config.LoginInterfaceVK, "token", token, id));
    }

    public IEnumerator LoginUcube(string token, int id)
    {
        yield return StartCoroutine(LoginWithToken(Config.LoginInterfaceUcube, "token", token, id));
    }

    /// <summary>
    /// Signs in with a channel's token; the reply is the login interface's
    /// ("status,udid,host:port,mess[,isGM[,bound channels[,token]]]"); on success the game server
    /// is entered.
    /// </summary>
    private IEnumerator LoginWithToken(string loginInterface, string field, string value, int id)
    {
        // Loading indicator 1 is ended on both failure paths. On success it is left running while
        // LoginLoginServer is awaited.
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm form = new WWWForm();
        form.AddField(field, value);
        form.AddField("logicid", id);
        form.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        form.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        form.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        form.AddField("channel", (int)Channel);
        form.AddField("idfa", GameManager.GetDeviceID());
        form.AddField("platform", GameManager.GetPlatformId().ToString());
        WWW www = new WWW(Config.LoginServerURL + loginInterface, form);
        // Yielding the WWW resumes the coroutine once the request has completed or failed.
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            // A transport error shows tip 22 and ends the sign-in.
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(22);
            yield break;
        }
        string[] strList = www.text.Split(',');
        if ((strList[0] == Regist_Succeed_New_User || strList[0] == Login_Succeed_Exist_Actor) && strList.Length > 3)
        {
            // The chosen server id is remembered on the device.
            PlayerPrefs.SetInt("logicid", id);
            IsLoginSdk = true;
            udid = uint.Parse(strList[1]);
            account.id = udid;
            uri = new System.Uri("http://" + strList[2]);
            mess = strList[3];
            if (strList.Length > 4)
            {
                // isGM is only set when the reply carries field 4. Otherwise the account keeps its
                // earlier value.
                account.isGM = byte.Parse(strList[4]);
            }
            GetBangdingInfo(strList);
            yield return StartCoroutine(LoginLoginServer());
        }
        else
        {
            LoadingControl.GetInstance().EndLoading(1);
            // The maintenance status shows tip 50020, and any other failure shows tip 21.
            TipManager.GetInstance().ShowTip(strList[0] == Server_WeiHu ? 50020 : 21);
        }
    }

    // Huawei's floating button needs a key from the login server.
    public IEnumerator ObtainHuaweiFloatKey()
    {
        WWW www = new WWW(Config.LoginServerURL + Config.HuaweiFloatKeyInterface);
        yield return www;
        // Fetching counts as failed when the request errors or returns an empty body. inited is
        // always the opposite of obtainKeyFail. The text itself is not stored here.
        HuaweiConfig.obtainKeyFail = !string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text);
        HuaweiConfig.inited = !HuaweiConfig.obtainKeyFail;
    }
}
