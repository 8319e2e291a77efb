/*
 * Runs the account side of the client against a login server over HTTP using Unity's WWW
 * coroutines. GetServerList fills serList and picks currentServerId. GetServerStatus then flags
 * the servers where this account has a role. Login, visitorLogin, Regist and GuestRegist post a
 * form and split the comma-separated reply, whose first field is matched against the status
 * constants. A successful login stores udid, mess and uri, which LoginLoginServer then uses to
 * open the game connection and hand off to PlayerAction. The static and instance fields carry that
 * state between the calls, and GetInstance returns null until Start has run.
 */
using UnityEngine;
using System.Collections;
using GameClientNet;
using System.Collections.Generic;

public partial class AccountControl : MonoBehaviour
{
	/// <summary>
	/// Set from the second reply field on a successful login or registration and copied into
	/// account.id. LoginLoginServer passes it to InitPlayer, and it is static, so it survives a new
	/// AccountControl.
	/// </summary>
	public static uint udid;
	public System.Uri uri;

	/// <summary>
	/// Assigned in Start, so it is null for anything that asks before this component has started.
	/// </summary>
	public static AccountControl instance;

	#region Notify Result Value

	/// <summary>
	/// Status codes are compared as strings against the first comma-separated field of the login
	/// and register replies. A reply starting "1," selects Login_Succeed_Exist_Actor. A code with
	/// no matching case runs none of the switch branches.
	/// </summary>
	public const string Regist_Succeed_New_User 	= "0";
	public const string Login_Succeed_Exist_Actor 	= "1";
	public const string Account_Not_Exist 			= "2";
	public const string Account_Locked	 			= "3";
	public const string Password_Not_Correct		= "4";
	public const string Account_Exist_On_Regist		= "5";
	public const string Data_Ex 			        = "6";
    public const string Ser_Ex        = "7";
    public const string Account_Name_Wrongful        = "8";
    public const string Account_Check_Error			= "9";
    public const string Server_WeiHu = "10";
	#endregion

	/// <summary>
	/// One Account object reused across every login attempt. Its name, id and isGM fields are
	/// overwritten in place each time.
	/// </summary>
	Account account = new Account();
	public string BangdingToken = string.Empty; //绑定token
    bool isRegister;
    /// <summary>
    /// Fallback for GetServerList when PlayerPrefs holds no "logicid" entry.
    /// </summary>
    int defaultServerId;
    /// <summary>
    /// Logic id of the chosen server. It comes from PlayerPrefs or from the first open server, and
    /// AutoReLogin and GuestRegist send it as the login target.
    /// </summary>
    public int currentServerId; //当前选择的服

    public string code;

    /// <summary>
    /// Sent as an integer "channel" field on every login and register form. Regist and GuestRegist
    /// add "idfa" only when this is App_Store.
    /// </summary>
    public static ChannelType Channel = ChannelType.App_Store;
    public static StoreType BranchChannel = StoreType.GOOGLE_PLAY;

    public static bool isGetExamineSign;
    /// <summary>
    /// Fourth field of a successful reply, handed to PlayerAction.InitPlayer together with udid.
    /// </summary>
    public static string mess = string.Empty;

    public static string key = string.Empty;

    public static bool isExamineMode;
    public bool IsLoginSdk;

    public bool isBdingDraviTraFB;
    public List<int> BdingChannel = new List<int>();

    public static string muguafbtoken = string.Empty;

    ServerInfo serTemp;

    /// <summary>
    /// serList is cleared and rebuilt by every GetServerList. curListid holds the logic ids where
    /// the account has a role, filled by GetServerStatus.
    /// </summary>
    public List<ServerInfo> serList = new List<ServerInfo>();
    public List<int> curListid = new List<int>();
    /// <summary>
    /// Start rather than Awake sets the singleton. Scripts that call GetInstance before this Start
    /// runs receive null.
    /// </summary>
    void Start()
    {
        instance = this;
    }

    void Update()
    {
    }

    public static AccountControl GetInstance()
    {
        return instance;
    }

    public Account GetAccount()
    {
        return account;
    }

    public bool IsRegister
    {
        get { return isRegister; }
        set { isRegister = value; }
    }

    /// <summary>
    /// Needs account.id to be set, so it is meant to run after a successful login. The query asks
    /// for the logic ids holding this account's roles and expects a semicolon-separated list of
    /// integers.
    /// </summary>
    public IEnumerator GetServerStatus()
    {
        Debug.Log("GetServerStatus");
        Debug.Log(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + account.id);

        WWW loginwww = new WWW(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + account.id);
        yield return loginwww;

        Debug.Log(loginwww.text.Length + "   **********");

        // An empty reply leaves curListid and every isHaveRole flag as they were.
        if (!string.IsNullOrEmpty(loginwww.text))
        {
            // A reply "3;7" yields curListid [3, 7], and foreachItem then marks the servers with
            // logic ids 3 and 7.
            string[] str = loginwww.text.Split(';');
            Debug.Log(loginwww.text+"内容");
            Debug.Log(str.Length+"长度");
            curListid.Clear();
            for (int i = 0; i < str.Length; i++)
            {
                Debug.Log(str[i]+"每一项");
                curListid.Add(int.Parse(str[i]));
            }
            foreachItem();

            // Runs after foreachItem, so each group sees the isHaveRole flags that were just
            // updated.
            for (int i = 0; i < allServerGroup.Count; i++)
            {
                allServerGroup[i].getGroupState();
            }
        }
    }
    /// <summary>
    /// Server groups whose state is recomputed at the end of GetServerStatus.
    /// </summary>
    public List<ServerGroup> allServerGroup = new List<ServerGroup>();//分组


    /// <summary>
    /// Recomputes isHaveRole from scratch. All flags are cleared first, then each server whose
    /// Logicid appears in curListid is set true. Clearing first drops servers that no longer hold a
    /// role. With server ids 1, 2 and 3 and curListid [2], only server 2 ends up true.
    /// </summary>
    public void foreachItem()
    {
        for (int i = 0; i < serList.Count; i++)
        {
            serList[i].isHaveRole = false;
        }
        for (int i = 0; i < serList.Count; i++)
        {
            for (int j = 0; j < curListid.Count; j++)
            {
                if (serList[i].Logicid.Equals(GetInstance().curListid[j]))
                {
                    serList[i].isHaveRole = true;
                }
            }
        }
    }

    /// <summary>
    /// No local name exists in this method, so the "username" field sends the component's own
    /// Object.name, its GameObject's name. The client version goes along in v1, v2 and v3.
    /// </summary>
    public IEnumerator GetServerList()
    {
        Debug.Log("GetServerList");

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("username", name);
        ResManager.Version clientVersion = ResManager.GetInstance().GetClientVersion();
        loginForm.AddField("v1", clientVersion.version1);
        loginForm.AddField("v2", clientVersion.version2);
        loginForm.AddField("v3", clientVersion.version3);
        Debug.Log("GetServerList: " + clientVersion.version1 + "." + clientVersion.version2 + "." + clientVersion.version3);

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.GetServerList, loginForm);
        yield return loginWWW;

        // A null or empty error string counts as success. Any other error marks a network error
        // and shows the no-reconnection tip without touching serList.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {

            ResManager.GetInstance().isNetError = true;
            TipManager.GetInstance().ShowNoReconnectionTip(0, string.Empty);
        }
        else
        {


            // Expects a JSON object with a "list" array. Each entry carries logicid, logicname,
            // logicip as "host:port", and status2.
            LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(loginWWW.text);

            LitJson.JsonData tempAll = jsonData["list"];

            serList.Clear();

            // The saved "logicid" is written by Login and visitorLogin on every reply, so the last
            // attempted server is preferred.
            currentServerId = PlayerPrefs.GetInt("logicid", GetInstance().defaultServerId);

            bool isHave = false;

            for (int i = 0; i < tempAll.Count; i++)
            {
                LitJson.JsonData temp = tempAll[i];
                serTemp = new ServerInfo();

                // Indexes count down from the list length. Three entries get indexes 3, 2 and 1 in
                // reply order.
                serTemp.index = tempAll.Count - i;

                serTemp.Logicid = (int)temp["logicid"];
                serTemp.Logicname = temp["logicname"].ToString();

                serTemp.Logicip = temp["logicip"].ToString().Split(':')[0];
                serTemp.LogicPort = ushort.Parse(temp["logicip"].ToString().Split(':')[1]);
                // The JSON integer is narrowed to a byte before the cast to ServerState.
                serTemp.Status2 = (ServerState)(byte)(int)temp["status2"];
                serList.Add(serTemp);
                if (currentServerId == serTemp.Logicid)
                    isHave = true;
            }

            // Falls back only when the preferred id is missing from the reply. It takes the first
            // server in reply order whose Status2 is not NoOpen. If every server is NoOpen,
            // currentServerId keeps the saved or default id.
            if (!isHave && serList.Count > 0)
                for (int i = 0; i < serList.Count; i++)
                {
                    if (serList[i].Status2 != ServerState.NoOpen)
                    {
                        currentServerId = serList[i].Logicid;
                        break;
                    }
                }

            // The panel is refreshed before isNetError is cleared.
            PanelManager.GetInstance().RefrushCurrentPanel();
            ResManager.GetInstance().isNetError = false;
        }
    }

    /// <summary>
    /// Returns a new list of the servers that are not NoOpen, in serList order. The ServerInfo
    /// objects are the same instances held in serList.
    /// </summary>
    public List<ServerInfo> GetOpenServerList()
    {
        List<ServerInfo> returnList = new List<ServerInfo>();
        foreach (ServerInfo v in serList)
        {
            if (v.Status2 != ServerState.NoOpen)
            {
                returnList.Add(v);
            }
        }
        return returnList;
    }

    

    /// <summary>
    /// Tears down the network connection, the player data and any open guide panel. It then logs in
    /// again with the credentials saved in PlayerPrefs, which are empty strings if none were saved.
    /// </summary>
    public void AutoReLogin()
    {
        NetManager.GetInstance().CloseNet();
        GameManager.GetInstance().ClearPlayer();

		if(GuidePanel.GetInstance() != null)
		{
			NGUITools.Destroy(GuidePanel.GetInstance().gameObject);
		}

        string loginName = PlayerPrefs.GetString("loginName", string.Empty);
        string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);

        // loginLogicServer is false, so a successful reply shows the start panel instead of
        // connecting to the game server.
        StartCoroutine(instance.Login(loginName, loginPassword, currentServerId, false));
    }

    public bool IsRelogining;


    /// <summary>
    /// Sends the same form and parses the same reply as Login. It does not call GetBangdingInfo,
    /// set IsLoginSdk or save the area-specific login type.
    /// </summary>
    public IEnumerator visitorLogin(string name, string password, int id, bool loginLogicServer)
    {
        LoadingControl.GetInstance().StartLoading(1, false);

        WWWForm loginForm = new WWWForm();
		loginForm.AddField("username", name);
        loginForm.AddField("password", password);
        loginForm.AddField("s", string.Empty);
        // Location comes from whatever the shared account object currently holds.
        loginForm.AddField("latitude", account.latitude);
        loginForm.AddField("longitude", account.longitude);
        loginForm.AddField("sex", "0");
        loginForm.AddField("avatar", "default");
        loginForm.AddField("logicid", id);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("channel", (int)Channel);
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", (GameManager.GetPlatformId()).ToString());

        Debug.Log((int)Channel);

		// account.name is set before the request, so it changes even when the login is rejected.
		account.name = name;

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface, loginForm);

        Debug.Log(loginWWW.url);

        yield return loginWWW;

        Debug.Log("Login : "+ loginWWW.text);

        // A transport error ends loading indicator 1, which was started above, and shows tip 22.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
			LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            // The target server id is saved before the status is checked, so rejected attempts
            // also change the server GetServerList prefers next.
            PlayerPrefs.SetInt("logicid", id); PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');

            string status = string.Empty;
            string logic = string.Empty;
			
            status = strList[0];

            switch (status)
            {
                case Regist_Succeed_New_User:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();

                    SaveUserInfo(name, password);
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];

                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }


                    Debug.Log("Regist_Succeed_New_User");

                    uri = new System.Uri(logic);

                    // When true, this coroutine waits for LoginLoginServer, which takes over the
                    // loading indicator. Otherwise it shows the start panel and ends the loading
                    // itself.
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        LoadingControl.GetInstance().EndLoading(1);
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();

                    SaveUserInfo(name, password);
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];

                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }

                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new System.Uri(logic);

                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        LoadingControl.GetInstance().EndLoading(1);
                    }
                    break;
                // Each rejection shows its tip and ends loading indicator 1, the one started at
                // the top.
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");

                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");

                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(1);

                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");

                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Account_Check_Error:
                    
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }
        }
    }

    /// <summary>
    /// The main login path. On success it does what visitorLogin does, and also calls
    /// GetBangdingInfo with the full split reply, sets IsLoginSdk and records a login type for the
    /// America and Russian areas.
    /// </summary>
    public IEnumerator Login(string name, string password, int id, bool loginLogicServer)
    {
        LoadingControl.GetInstance().StartLoading(1, false);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("username", name);
        loginForm.AddField("password", password);
        loginForm.AddField("s", string.Empty);
        loginForm.AddField("latitude", account.latitude);
        loginForm.AddField("longitude", account.longitude);
        loginForm.AddField("sex", "0");
        loginForm.AddField("avatar", "default");
        loginForm.AddField("logicid", id);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("channel", (int)Channel);
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", (GameManager.GetPlatformId()).ToString());

        Debug.Log((int)Channel);

        account.name = name;

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface, loginForm);

        Debug.Log(loginWWW.url);

        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);



        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", id); PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');

            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];

            switch (status)
            {
                case Regist_Succeed_New_User:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();

                    SaveUserInfo(name, password);
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];

                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    IsLoginSdk = true;
                   
                    Debug.Log("Regist_Succeed_New_User");

                    uri = new System.Uri(logic);

                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        LoadingControl.GetInstance().EndLoading(1);
                    }

                    // Runs only after LoginLoginServer has finished, when that path is taken. The
                    // value is saved whether or not the game-server connection succeeded.
                    if (GetInstance().GetAreaType() == AreaType.America)
                    {
                        PlayerPrefs.SetInt("DraviTraLoginType", (int)DraviTraCallbackController.loginType);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Russian)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }



                    break;
                case Login_Succeed_Exist_Actor:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();

                    SaveUserInfo(name, password);
                    IsLoginSdk = true;
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];

                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);

                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new System.Uri(logic);

                    if (loginLogicServer)
                    {

                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        LoadingControl.GetInstance().EndLoading(1);
                    }

                    if (GetInstance().GetAreaType() == AreaType.America)
                    {
                        PlayerPrefs.SetInt("DraviTraLoginType", (int)DraviTraCallbackController.loginType);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Russian)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }

                    break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");

                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");

                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(1);

                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");

                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Ser_Ex:

                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Account_Check_Error:
                   
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }
        }
    }

    /// <summary>
    /// Precondition: uri must already be set by a successful login, because uri.Host is read
    /// straight away. On a connection it hands udid and mess to InitPlayer and leaves the loading
    /// indicator running. On failure it ends the indicator, shows tip 22 and closes the network.
    /// </summary>
    public IEnumerator LoginLoginServer()
    {
        LoadingControl.GetInstance().StartLoading(1, false);

        yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
        if (NetManager.GetInstance().Connected)
        {
            PlayerAction.GetInstance().InitPlayer(udid, mess);
        }
        else
        {

            Debug.Log("Create connection failed.");
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(22);
            NetManager.GetInstance().CloseNet();
        }    
    }

    
    /// <summary>
    /// Uses loading indicator 400 and ends it once after the switch for every reply. Login, by
    /// contrast, ends its indicator in each case. A new account saves its credentials, udid and
    /// mess, then shows the server list instead of connecting.
    /// </summary>
    public IEnumerator Regist(string name, string password, string idfa = "")
    {
        LoadingControl.GetInstance().StartLoading(400, false);

        WWWForm registForm = new WWWForm();
        registForm.AddField("username", name);
        registForm.AddField("password", password);
        account.name = name;
        registForm.AddField("channel", (int)Channel);
        if (Channel == ChannelType.App_Store)
        {
            registForm.AddField("idfa", idfa);
        }

        WWW registWWW = new WWW(Config.LoginServerURL + Config.RegistInterface, registForm);

        yield return registWWW;

        // A transport error ends loading indicator 400 and shows tip 22, skipping the reply
        // parsing.
        if (registWWW.error != null && !registWWW.error.Equals(string.Empty))
        {
			LoadingControl.GetInstance().EndLoading(400);
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            string[] strList = registWWW.text.Split(',');

            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];

            switch (status)
            {
                case Regist_Succeed_New_User:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();

                    SaveUserInfo(name, password);
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];

                    Debug.Log("Regist_Succeed");

                    TipManager.GetInstance().ShowTip(20080);
                    PanelManager.GetInstance().ShowPanel(Config.ServersPanel);
                    IsLoginSdk = true;
                    GameManager.GetInstance().isVisitorLogin = true;
                    // For the Russian area, the new account id is reported to
                    // UniCloud.trackRegistration in both id arguments.
                    if (GetAreaType() == AreaType.Russian)
                    {
                        UniCloud.trackRegistration(account.id.ToString(), account.id.ToString(), 0, 0);
                    }
                    else if (GetAreaType() == AreaType.Formosa)
                    {
                    }
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");

                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");

                    TipManager.GetInstance().ShowTip(21);
                    break;
                case Account_Exist_On_Regist:
                    Debug.Log("Account_Exist");

                    TipManager.GetInstance().ShowTip(20079);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    break;
                case Account_Name_Wrongful:
                    TipManager.GetInstance().ShowTip(41051);

                    break;
               
            }
            LoadingControl.GetInstance().EndLoading(400);
        }
    }

    /// <summary>
    /// Matches Regist except for Account_Exist_On_Regist. In that case, when PlayerPrefs holds no
    /// saved login name, it saves these credentials and logs in with them to the current server.
    /// When a name is already saved, it does nothing further.
    /// </summary>
    public IEnumerator GuestRegist(string name, string password, string idfa = "")
    {
        LoadingControl.GetInstance().StartLoading(400, false);

        WWWForm registForm = new WWWForm();
        registForm.AddField("username", name);
        registForm.AddField("password", password);
        account.name = name;
        registForm.AddField("channel", (int)Channel);
        if (Channel == ChannelType.App_Store)
        {
            registForm.AddField("idfa", idfa);
        }

        WWW registWWW = new WWW(Config.LoginServerURL + Config.RegistInterface, registForm);

        yield return registWWW;

        if (registWWW.error != null && !registWWW.error.Equals(string.Empty))
        {
			LoadingControl.GetInstance().EndLoading(400);
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            string[] strList = registWWW.text.Split(',');

            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];

            switch (status)
            {
                case Regist_Succeed_New_User:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();

                    SaveUserInfo(name, password);
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];

                    Debug.Log("Regist_Succeed");

                    TipManager.GetInstance().ShowTip(20080);
                    PanelManager.GetInstance().ShowPanel(Config.ServersPanel);
                    GameManager.GetInstance().isVisitorLogin = true;
                    IsLoginSdk = true;

                    if (GetAreaType() == AreaType.Russian)
                    {
                        UniCloud.trackRegistration(account.id.ToString(), account.id.ToString(), 0, 0);
                    }

                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");

                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");

                    TipManager.GetInstance().ShowTip(21);
                    break;
                case Account_Exist_On_Regist:
                    string loginName = PlayerPrefs.GetString("loginName");
                    string loginPassword = PlayerPrefs.GetString("loginPassword");
                    // PlayerPrefs.GetString returns an empty string for a missing key, so the
                    // empty check is what detects a first-time guest.
                    if (loginName == null || loginName.Equals(string.Empty))
                    {
                        Debug.Log("Account_Exist_On_Regist + loginname ");
                        PlayerPrefs.SetString("loginName", name);
                        PlayerPrefs.SetString("loginPassword", password);
                        PlayerPrefs.Save();

                        SaveUserInfo(name, password);

                        // Started without yield, so the EndLoading(400) below runs at once while
                        // Login shows its own loading indicator 1. The true flag makes that login
                        // go on to LoginLoginServer.
                        StartCoroutine(GetInstance().Login(name, password, GetInstance().currentServerId, true));
                    }
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    break;
                case Account_Name_Wrongful:
                    TipManager.GetInstance().ShowTip(41051);
                    break;
              
            }
            LoadingControl.GetInstance().EndLoading(400);
        }

    }

    /// <summary>
    /// 和主登录服重连
    /// </summary>
    /// <returns></returns>
    public IEnumerator Reconnection()
    {
        // Offers the reconnection prompt only when a game-server host is known and the connection
        // is down. In every other case it shows tip 23. Both paths then end loading indicator 0
        // and refresh the panel.
        if (uri != null && uri.Host != null && !uri.Host.Equals(string.Empty) && !NetManager.GetInstance().Connected)
        {
            TipManager.GetInstance().ShowReconnectionTip();
        }
        else
        {
            TipManager.GetInstance().ShowTip(23);
        }
		LoadingControl.GetInstance().EndLoading(0);

        PanelManager.GetInstance().RefrushCurrentPanel();
        // Finishes without waiting, so it completes within the StartCoroutine call that launches
        // it.
        yield break;
    }

	/// <summary>
	/// Posts the account id and sex value. Only a transport error is acted on, and the reply body
	/// is only logged.
	/// </summary>
	public IEnumerator SetPlayerSex(byte sex)
	{
		WWWForm sexForm = new WWWForm();
		sexForm.AddField("udid", account.id.ToString());
		sexForm.AddField("sex", sex.ToString());

		WWW sexWWW = new WWW(Config.LoginServerURL + Config.SetPlayerSexInterface, sexForm);

		yield return sexWWW;

		Debug.Log("Receive JSON : " + sexWWW.text);

		if (sexWWW.error != null && !sexWWW.error.Equals(string.Empty))
		{
			TipManager.GetInstance().ShowTip(22);
		}
	}


    /// <summary>
    /// provinceID goes into the "district" field and areaID into the "city" field. The reply is
    /// only logged, and a transport error shows tip 22.
    /// </summary>
    public IEnumerator SetPlayerArea(ushort areaID,ushort provinceID)
    {
        WWWForm iconForm = new WWWForm();
        iconForm.AddField("udid", account.id.ToString());
        iconForm.AddField("district", provinceID);
        iconForm.AddField("city", areaID);

        WWW iconWWW = new WWW(Config.LoginServerURL + Config.SetPlayerAreaInterface, iconForm);

        yield return iconWWW;

        Debug.Log("Receive JSON : " + iconWWW.text);

        if (iconWWW.error != null && !iconWWW.error.Equals(string.Empty))
        {
            TipManager.GetInstance().ShowTip(22);
        }
    }

    /// <summary>
    /// Hands the name straight to PlayerAction, with no request of its own to the login server.
    /// </summary>
    public void SetPlayerName(string name)
    {
        PlayerAction.GetInstance().SetPlayerName(name);
    }
}
