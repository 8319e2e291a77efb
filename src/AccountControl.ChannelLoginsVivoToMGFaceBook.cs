/*
 * Login coroutines on AccountControl for several channels. Each one posts a WWWForm to
 * Config.LoginServerURL plus an interface path, then acts on the comma-separated reply. The form
 * carries the channel's token fields, the three client version numbers, customChannel and logicid.
 * A transport error ends the loading indicator and shows tip 20054; otherwise logicid is saved to
 * PlayerPrefs and field 0 of the reply picks a case. Success cases fill the shared fields udid,
 * mess, uri and account, then either wait on ConnectServer and call PlayerAction.InitPlayer, or,
 * in LoginCyreVo, run LoginLoginServer or refresh the panel. StartLoading(1) at the top is closed
 * by EndLoading(1) in the error, connect-failure and rejection cases.
 */
using UnityEngine;
using System.Collections;
using GameClientNet;

public partial class AccountControl : MonoBehaviour 
{
    /// <summary>
    /// Posts openid and token to Config.LoginInterfaceVivo. As an IEnumerator it does nothing
    /// unless driven by StartCoroutine, and it writes udid, mess, uri and account, which the other
    /// login coroutines here also write, so two running at once overwrite each other's values.
    /// </summary>
    public IEnumerator LoginVivo(string openid, string token,int logicid)
    {
        int customChannel = 0;
        // Shows the loading indicator for id 1. Every branch below that gives up calls
        // EndLoading(1) with the same id.
        LoadingControl.GetInstance().StartLoading(1);


        // Field names are the keys the login interface reads. v1 to v3 come from ResManager's
        // current client version. customChannel is the Channel enum cast to short and sent as
        // decimal text, so an enum value of 12 goes out as "12".
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("authtoken", token);
        loginForm.AddField("openId", openid);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        // The int overload of AddField sends logicid as decimal text, the same way customChannel
        // is sent.
        loginForm.AddField("logicid",logicid);

        // account.name is taken from this GameObject's name before the request, so it is set
        // whatever the reply turns out to be.
        account.name = gameObject.name;
        Debug.Log("customChannel : " + Channel);
        // Passing a WWWForm makes WWW send a POST. The URL is plain concatenation of the base URL
        // and the interface path, so the interface path must carry any needed separator.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceVivo, loginForm);
        Debug.Log(loginWWW.url);
        // Suspends the coroutine until the request finishes. text and error are only valid after
        // this yield.
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        // Only a non-empty error string counts as a transport failure. A reply that arrives with
        // any body, even an unexpected one, goes on to the status switch.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            // logicid is persisted before the status is known, so it is saved for rejected replies
            // too, such as a locked account, not only for successful logins.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];

            switch (status)
            {
                // Both success cases read fields 1 to 3 unconditionally, so these replies are
                // expected to carry at least four fields. uint.Parse throws on text that is not a
                // number in 0 to 4294967295.
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    // Field 4 is optional. When it is absent, account.isGM keeps whatever value it
                    // had before. byte.Parse accepts only 0 to 255.
                    if(strList.Length>4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    uri = new System.Uri(logic);
                    // Waiting on the nested coroutine makes the Connected check below see the
                    // finished connect attempt. The port is cast to ushort, which holds any valid
                    // port number, and 200 is passed through as is.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                    if (NetManager.GetInstance().Connected)
                    {
                        // On success the loading indicator is left running here, and udid and mess
                        // are handed to PlayerAction.InitPlayer.
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        // A failed connect is reported to the user with the same tip, 20054, as a
                        // transport error. NetManager is closed after the loading indicator ends.
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                // Same field layout and connect sequence as the registration case; only the log
                // text differs.
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if(strList.Length>4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new System.Uri(logic);
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                    if (NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                // Account_Not_Exist and Password_Not_Correct both show tip 21, so the user sees
                // the same message for either.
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
                // Statuses "6", "7" and "9" are matched as string literals next to the named
                // constants. Each shows its own tip and ends loading.
                case "6":
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    // Version errors use ShowVersionErrorTip with text from
                    // Config.ConfigString[2537] instead of a numeric tip id.
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                // A status that matches no case does nothing: no tip is shown and EndLoading is
                // not called here.
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Same request and reply handling as LoginVivo, but it sends a single accessToken with no
    /// openId, targets Config.LoginInterfaceHuawei, and in the success cases can pass extra fields
    /// to P360GameSdk.
    /// </summary>
    public IEnumerator LoginHuawei(string token, int logicid)
    {
        int customChannel = 0;
        LoadingControl.GetInstance().StartLoading(1);


        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        // customChannel is sent the same way as in LoginVivo. The server reply below is
        // interpreted differently depending on Channel.
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);

        account.name = gameObject.name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceHuawei, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            // Same comma-separated layout as LoginVivo: field 0 is the status and fields 1 to 4
            // are the id, host, mess and optional GM byte.
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];

            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    // Only for ChannelType.Android_360, fields 5 to 7 are read as id, name and
                    // nick. Missing fields stay empty strings, so a six-field reply passes its
                    // field 5 as the id and empty name and nick.
                    if (Channel == ChannelType.Android_360)
                    {
                        string p360id = string.Empty;
                        string p360Name = string.Empty;
                        string p360Nick = string.Empty;
                        if (strList.Length > 5)
                        {
                            p360id = strList[5];
                        }
                        if (strList.Length > 6)
                        {
                            p360Name = strList[6];
                        }
                        if(strList.Length>7)
                        {
                            p360Nick = strList[7];
                        }
                        // The SDK user info is set before the connect attempt, so it is set even
                        // when the connection then fails.
                        P360GameSdk.setQihooUserInfo(p360id, p360Name, p360Nick);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    uri = new System.Uri(logic);
                    // Same connect-then-check sequence as the registration case in LoginVivo, with
                    // the same 200 argument.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                    if (NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                // Same field handling as the registration case above, including the Android_360
                // extras; only the log text differs.
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    if (Channel == ChannelType.Android_360)
                    {
                        string p360id = string.Empty;
                        string p360Name = string.Empty;
                        string p360Nick = string.Empty;
                        if (strList.Length > 5)
                        {
                            p360id = strList[5];
                        }
                        if (strList.Length > 6)
                        {
                            p360Name = strList[6];
                        }
                        if (strList.Length > 7)
                        {
                            p360Nick = strList[7];
                        }
                        P360GameSdk.setQihooUserInfo(p360id, p360Name, p360Nick);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new System.Uri(logic);
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                    if (NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                // The rejection cases below show the same tips as LoginVivo and end loading the
                // same way.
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
                case "6":
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                // An unmatched status leaves the loading indicator running and shows nothing.
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Sends token, uid (as "un"), clienttype, mac, the shared code field and the SDK user id to
    /// Config.LoginInterfaceCyreVo. loginLogicServer decides whether a success goes on to
    /// LoginLoginServer or just refreshes the current panel.
    /// </summary>
    public IEnumerator LoginCyreVo(string uid, string token,int logicid,string mac,string clienttype, bool loginLogicServer)
    {
        // There is no customChannel local here; Channel is read directly when the form is built.
        LoadingControl.GetInstance().StartLoading(1);

        WWWForm loginForm = new WWWForm();

        loginForm.AddField("token", token);
        loginForm.AddField("un", uid);
        loginForm.AddField("clienttype", clienttype);
        loginForm.AddField("mac", mac);
        
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid",logicid);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        // code is an AccountControl field, not a parameter. The reply may replace it at field 6,
        // so the next call sends the value received on this one.
        loginForm.AddField("code", code);
        // user_id is read from CyreVoSDK at the time the form is built, before the reply may call
        // SetUserId below.
        loginForm.AddField("user_id", CyreVoSDK.GetInstance().GetUID());

        account.name = gameObject.name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceCyreVo,loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            // Unlike the other methods, this path also logs the error text before ending loading.
            Debug.Log("loginWWW.error : " + loginWWW.error);
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            // userName is declared outside the switch so both success cases share one variable.
            // The second case resets it to empty before reading field 5.
            string userName = string.Empty;
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    // Fields 5 to 7 are optional: field 5 is the user name, field 6 replaces code,
                    // and field 7 is passed to CyreVoSDK.SetUserId. A field that is absent leaves
                    // the older value in place.
                    if (strList.Length > 5)
                    {
                        userName = strList[5];
                    }
                    if (strList.Length > 6)
                    {
                        code = strList[6];
                    }
                    if(strList.Length>7)
                    {
                        string cyreVoId = strList[7];
                        CyreVoSDK.GetInstance().SetUserId(cyreVoId);
                    }
                    
                    // SetUserName is skipped when field 5 is missing or empty, so the SDK keeps
                    // its previous name.
                    if (!string.IsNullOrEmpty(userName))
                    {
                        CyreVoSDK.GetInstance().SetUserName(userName);
                    }
                    Debug.Log("Regist_Succeed_New_User");

                    // uri is stored in the shared field in both branches below, even though
                    // neither branch here connects with it directly.
                    uri = new System.Uri(logic);
                    // With loginLogicServer true, this waits for LoginLoginServer to finish. With
                    // it false, no game-server connection is started here; the panel is refreshed
                    // and loading ends.
                    if(loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().RefrushCurrentPanel();
                        LoadingControl.GetInstance().EndLoading(1);
                    }
                    break;
                // Same parsing and branching as the registration case above; only the log text and
                // the explicit userName reset differ.
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    userName = string.Empty;
                    if (strList.Length > 5)
                    {
                        userName = strList[5];
                    }
                    if (strList.Length > 6)
                    {
                        code = strList[6];
                    }
                    // Field 7 is only applied when present, matching the registration case.
                    if (strList.Length > 7)
                    {
                        string cyreVoId = strList[7];
                        CyreVoSDK.GetInstance().SetUserId(cyreVoId);
                    }
                    if (!string.IsNullOrEmpty(userName))
                    {
                        CyreVoSDK.GetInstance().SetUserName(userName);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new System.Uri(logic);
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().RefrushCurrentPanel();
                        LoadingControl.GetInstance().EndLoading(1);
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
                // These rejection codes show the same tips as the other login methods.
                case "6":
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    // Only this method's "9" case also calls CyreVoSDK.Logout after the tip, so
                    // the SDK session ends along with the failed login.
                    CyreVoSDK.GetInstance().Logout();
                    break;
               case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
               default:
                   break;
            }
        }
    }

    /// <summary>
    /// Sends userId under the accessToken key to Config.LoginInterfaceFB. Its reply handling
    /// differs from LoginMGFaceBook, which posts the same form to the same interface.
    /// </summary>
    public IEnumerator LoginDraviTraFaceBook(string userId,int logicid)
    {

        LoadingControl.GetInstance().StartLoading(1);

        WWWForm loginForm = new WWWForm();

        // The value sent as accessToken is the userId parameter; the server sees it under that
        // key.
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        // customChannel is added after logicid here. Field order in the form does not change which
        // keys the server receives.
        loginForm.AddField("customChannel", ((short)Channel).ToString());
       

        account.name = gameObject.name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);
        Debug.Log(loginWWW.url);
        // Waits for the POST to finish before reading text or error.
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            // Fields 0 to 4 follow the same layout as the other login methods. Only the
            // registration case below reads fields 6 and 7.
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            switch (status)
            {
                // The registration case alone updates isBdingDraviTraFB and muguafbtoken. The
                // existing-actor case below leaves both unchanged.
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    if (strList.Length>5 && strList[5].Equals("0"))
                    {

                    }
                    // Field 6 sets isBdingDraviTraFB: "0" gives false and any other text gives
                    // true. When the reply stops at field 5, the flag keeps its previous value.
                    if(strList.Length>6)
                    {
                        if (strList[6].Equals("0"))
                        {
                            isBdingDraviTraFB = false;
                        }
                        else
                        {
                            isBdingDraviTraFB = true;
                        }
                        // muguafbtoken is only replaced by a non-empty field 7. An empty or
                        // missing field logs a message and keeps the previous token.
                        if (strList.Length > 7 && !string.IsNullOrEmpty(strList[7]))
                        {
                            muguafbtoken = strList[7];
                        }
                        else
                        {
                            Debug.Log("DraviTraFBtoken is null ");
                        }
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    uri = new System.Uri(logic);
                    // Connects to the host and port parsed from field 2 and waits, exactly as in
                    // LoginVivo.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                    if (NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);

                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                   
                    break;
                // Reads only fields 1 to 4, so an existing player's binding flag and token stay as
                // they were before this call.
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    if (strList.Length > 5 && strList[5].Equals("0"))
                    {

                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new System.Uri(logic);
                    // Same connect, then InitPlayer or failure handling, as the registration case.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                    if (NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);

                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                // Rejection cases match the tips used by LoginVivo; none of them touches the
                // binding flag or token.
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
                case "6":
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                // An unmatched status does nothing here.
                default:
                    break;
            }
        }

    }
    /// <summary>
    /// Same request as LoginDraviTraFaceBook against the same FB interface. For the America area it
    /// also stores the login type after the connect attempt.
    /// </summary>
    public IEnumerator LoginMGFaceBook(string userId, int logicid)
    {

        // Starts loading with id 1, matched by EndLoading(1) in the error and rejection branches
        // below.
        LoadingControl.GetInstance().StartLoading(1);

        WWWForm loginForm = new WWWForm();

        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        // The form is the same set of keys and values as in LoginDraviTraFaceBook.
        loginForm.AddField("customChannel", ((short)Channel).ToString());


        account.name = gameObject.name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        // Logs the URL and raw reply together in one line, in addition to the plain reply log that
        // follows.
        Debug.Log("loginwww + ******>>>" + loginWWW.url + "<<<<<<<<<<<<" + loginWWW.text);
        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            // Same comma-separated layout as the other methods, with field 0 as the status.
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            // The parsed status is logged before the switch, so unmatched statuses still appear in
            // the log.
            Debug.Log(" DraviTra  Status :" + status);
            switch (status)
            {
                // Unlike LoginDraviTraFaceBook, the registration case reads nothing past field 4,
                // so isBdingDraviTraFB and muguafbtoken are not updated by this method.
                case Regist_Succeed_New_User:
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
                    // Waits for ConnectServer to finish before the Connected check.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                    if (NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);

                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    // This runs after the connect attempt whatever its result, so
                    // DraviTraLoginType is saved for the America area even when the connection
                    // failed.
                    if(GetInstance().GetAreaType()==AreaType.America)
                    {
                        // loginType is read from DraviTraCallbackController at this moment and
                        // stored as an int under "DraviTraLoginType". PlayerPrefs.Save is not
                        // called here, unlike for logicid above.
                        PlayerPrefs.SetInt("DraviTraLoginType", (int)DraviTraCallbackController.loginType);
                    }
                    break;
                // Mirrors the registration case, including the America-area save after the connect
                // attempt.
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    if (strList.Length > 5 && strList[5].Equals("0"))
                    {

                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new System.Uri(logic);
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                    if (NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);

                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    // As in the registration case, this runs whether or not the connection
                    // succeeded.
                    if (GetInstance().GetAreaType() == AreaType.America)
                    {
                        PlayerPrefs.SetInt("DraviTraLoginType", (int)DraviTraCallbackController.loginType);
                    }
                    break;
                // The rejection cases below show the same tips as the other login methods and end
                // loading.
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
                case "6":
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                // Unlike LoginCyreVo, status "9" here does not log out of any SDK.
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                // An unmatched status leaves loading running and shows no tip.
                default:
                    break;
            }
        }

    }
}
