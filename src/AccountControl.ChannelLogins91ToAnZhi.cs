/*
 * Sends a login request for one of several distribution channels to the login server over HTTP. On
 * a success status it opens the gateway connection and initializes the player. Each public
 * coroutine posts a WWWForm for its channel, waits for the reply, splits the comma-separated body
 * and switches on the first field. Both success statuses store the account id, gateway address and
 * session string in the shared fields udid, uri, mess and account, then run ConnectServer as a
 * nested coroutine before checking NetManager. Callers must start these methods with
 * StartCoroutine, because the work spans frames while the request and the connection are pending.
 */
using GameClientNet;
using System;
using System.Collections;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class AccountControl : MonoBehaviour {

    /// <summary>
    /// Posts the channel user id and nickname, the account's stored coordinates and a fixed avatar
    /// value. Unlike the other channel logins, it sends no client version or logicid, does not
    /// start the loading animation and writes nothing to PlayerPrefs.
    /// </summary>
    public IEnumerator Login91(string Id91, string name91)
    {
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("spid", Id91);
        loginForm.AddField("nickname", name91);
        loginForm.AddField("latitude", account.latitude);
        loginForm.AddField("longitude", account.longitude);
        loginForm.AddField("avatar", "default");
        // The account name is set from the nickname before the reply arrives, so it stays set even
        // when the request fails.
        account.name = name91;
        // Because a form is passed, WWW sends a POST to the login server base URL joined with this
        // channel's endpoint.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface91, loginForm);
        // Yielding the WWW suspends the coroutine until the download finishes or fails, so text
        // and error are read only once the exchange is complete.
        yield return loginWWW;
        Debug.Log("Receive JSON : " + loginWWW.text);
        // WWW leaves error null on success. Any non-empty error string counts as a transport
        // failure and stops the coroutine before parsing, so the status switch never sees a failed
        // body.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            TipManager.GetInstance().ShowTip(22);
            yield break;
        }

        // The reply is read as status, account id, gateway host:port, session string and an
        // optional GM flag. Split always returns at least one element, so strList[0] exists even
        // for an empty body. The success cases index up to [3], and a reply with fewer fields
        // throws IndexOutOfRangeException.
        string[] strList = loginWWW.text.Split(new char[] { ',' });
        string status = String.Empty;
        string logic = String.Empty;
        status = strList[0];
        // Only the first field decides the outcome, compared as an exact string against the named
        // constants and the literal cases.
        switch (status)
        {
            case Regist_Succeed_New_User:
                // uint.Parse throws FormatException on a non-numeric id and OverflowException
                // above 4294967295; either ends the coroutine before any connection attempt.
                udid = uint.Parse(strList[1]);
                // udid and account.id are written before connecting, so a failed connection still
                // leaves the new id in both.
                account.id = udid;
                logic = "http://" + strList[2];
                // mess keeps the fourth field; it is handed to InitPlayer together with udid once
                // the gateway is connected.
                mess = strList[3];
                // The GM flag is optional. With only four fields, account.isGM keeps whatever
                // value it held before. byte.Parse throws for values above 255.
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                // uri is a shared field, so it still holds this gateway address after the method
                // returns.
                uri = new Uri(logic);
                // Yielding the nested coroutine makes this method wait for ConnectServer to
                // finish, so the Connected check below reflects this attempt. An http Uri port
                // always lies in 0 to 65535, so the UInt16 cast keeps the value.
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                // Player setup runs only over a live gateway connection. Otherwise the network is
                // closed with CloseNet, so a later attempt starts from a closed connection.
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    TipManager.GetInstance().ShowTip(22);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            // Same parsing and connection sequence as the new-user case; in this method the two
            // statuses differ only in the logged text.
            case Login_Succeed_Exist_Actor:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    TipManager.GetInstance().ShowTip(22);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            // In this method, the account, lock and password rejections are only logged. No tip is
            // shown and the loading state is left as it is.
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                break;
            // A literal status handled the same way as Server_WeiHu below: it shows a tip and ends
            // the main-menu loading screen, even though this method never started it.
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;

            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;

            // Unlisted statuses change nothing.
            default:
                break;
        }
    }

    /// <summary>
    /// 乐嘉登陆
    /// </summary>
    public IEnumerator LoginLJ(string productCode, string token, string channelId, string channelLabel, string userId, int logicid, string channeluid)
    {
        // The customChannel value comes from GetCustomChannel and is posted as an int. The other
        // channel methods instead post the Channel member cast to short as text.
        int customChannel = GetCustomChannel();
        //显示正在连接动画
        LoadingControl.GetInstance().StartLoading(LoadingType.Type_MainMenu, false, 0);

        // The form carries the product code, token, channel id and user id, the three client
        // version parts, the custom channel, the chosen logicid and the channel-side uid.
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("productCode", productCode);
        loginForm.AddField("token", token);
        loginForm.AddField("channel", channelId);
        loginForm.AddField("userId", userId);
        // GetClientVersion is called once for each of the three parts, which are posted as v1, v2
        // and v3.
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", customChannel);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("channeluid", channeluid);
        Debug.Log(channelId);
        // name is not a parameter here, so it resolves to a member of this class rather than to
        // any of the login fields.
        account.name = name;
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceLJ, loginForm);
        // url can be logged before the yield because WWW starts the request as soon as it is
        // constructed.
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        // A transport failure ends the loading screen, shows tip 20054 and stops; in that case the
        // logicid is not saved.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        else
        {
            // The logicid is saved as soon as the request itself succeeds, before the status is
            // known, so it is stored even if the server then rejects the login. Save writes it out
            // at once instead of waiting for the application to quit.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
        }
        // Same reply layout as Login91: status, id, gateway host:port, session string and optional
        // GM flag.
        string[] strList = loginWWW.text.Split(new char[] { ',' });
        string status = String.Empty;
        string logic = String.Empty;
        status = strList[0];
        switch (status)
        {
            // The success path matches Login91's, except for how the loading screen and tip are
            // handled when the connection fails.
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
                uri = new Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    // A failed gateway connection ends the loading screen, shows the same tip
                    // 20054 as a failed HTTP request and closes the network.
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            // Each rejection status here shows a tip and ends the loading screen. The
            // account-missing and wrong-password cases share tip 21, and the locked case uses tip
            // 20078.
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            // Literal statuses "6", "7" and "9" are matched as strings alongside the named
            // constants. Each one shows a tip and then ends the loading screen.
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "7":
                // Status "7" calls ShowVersionErrorTip with the text stored at index 2537 of
                // Config.ConfigString, instead of passing a numeric tip id.
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            // An unmatched status returns without calling EndLoading, so the animation started at
            // the top of this method keeps running.
            default:
                break;
        }
    }

    /// <summary>
    /// UC登陆
    /// </summary>
    public IEnumerator LoginUC(string sid, int logicid)
    {
        //显示正在连接动画
        LoadingControl.GetInstance().StartLoading(LoadingType.Type_MainMenu, false, 0);

        // Only the channel session id is posted, plus the version, custom channel and logicid.
        // From the error check to the status switch, the flow matches LoginLJ.
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("sid", sid);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        // customChannel is the Channel member cast to short and formatted as text; a Channel value
        // of 12 is posted as "12". A value outside the short range would wrap before being sent.
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        // As in LoginLJ, the account name comes from the name member, not from the sid.
        account.name = name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceUC, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        // Any non-empty error ends the loading screen with tip 20054 and stops before the logicid
        // is written.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        else
        {
            // Every channel method writes the same "logicid" key, so the value left stored is the
            // one from whichever login last received a reply.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
        }
        // The body is split on commas only; no field is trimmed, so whitespace around the status
        // would stop it from matching any case.
        string[] strList = loginWWW.text.Split(new char[] { ',' });
        string status = String.Empty;
        string logic = String.Empty;
        status = strList[0];
        switch (status)
        {
            case Regist_Succeed_New_User:
                // The id is parsed as uint and mirrored into account.id before the connection
                // exists.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new Uri(logic);
                // ConnectServer is asked for a gateway-type connection, and the method resumes
                // only after that coroutine has finished.
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    // On a failed connection, the loading screen is ended before the tip is shown
                    // and the network is closed.
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:

                // Same field handling as the new-user case above; only the logged text differs.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            // Account-missing, locked and wrong-password statuses are each answered with a tip and
            // the end of the loading screen.
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "7":
                // The version error text is looked up in Config.ConfigString, so an index outside
                // that table would throw here.
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            // No tip or EndLoading for statuses not listed above.
            default:
                break;
        }
    }

    /// <summary>
    /// Mzw登陆
    /// </summary>
    public IEnumerator LoginMzw(string token, int logicid)
    {
        //显示正在连接动画
        LoadingControl.GetInstance().StartLoading(LoadingType.Type_MainMenu, false, 0);

        // The channel token is the only channel-specific field. Version parts, custom channel and
        // logicid are posted exactly as in LoginUC.
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("token", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        // Same short-cast text encoding of Channel as in LoginUC.
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        account.name = name;

        Debug.Log("customChannel : " + Channel);
        // Only the endpoint appended to the login server URL separates this request from the other
        // channels.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceMzw, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        // The same transport failure check, ending loading and showing tip 20054, guards the
        // parsing below.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        else
        {
            // The logicid is persisted under the shared key only once a reply body has arrived.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
        }
        // The reply is expected to carry at least four comma-separated fields on the success
        // statuses.
        string[] strList = loginWWW.text.Split(new char[] { ',' });
        string status = String.Empty;
        string logic = String.Empty;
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
                Debug.Log("Regist_Succeed_New_User");
                uri = new Uri(logic);
                // The coroutine waits here for the gateway connection attempt to complete.
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    // Connection failure is answered the same way as a failed HTTP request, and
                    // the socket state is reset with CloseNet.
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                    TipManager.GetInstance().ShowTip(20054);

                    NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:

                // Existing-actor login reuses the new-user parsing; a malformed id or GM flag
                // throws and ends the coroutine.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            // Rejections end the loading screen after showing their tip, so the animation does not
            // outlive the failed attempt.
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "7":
                // Version error text comes from the shared config string table, not from a numeric
                // tip id.
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            // Unmatched statuses leave the loading screen running.
            default:
                break;
        }
    }

    /// <summary>
    /// 爱拍登陆
    /// </summary>
    public IEnumerator LoginAiPai(string userId, int logicid)
    {
        //显示正在连接动画
        LoadingControl.GetInstance().StartLoading(LoadingType.Type_MainMenu, false, 0);

        // The channel user id is posted under the field name userId, alongside the common version,
        // custom channel and logicid fields.
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("userId", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        // customChannel is sent as the decimal text of Channel cast to short.
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        account.name = name;

        Debug.Log("customChannel : " + Channel);
        // This request goes to the LoginInterfaceAiPai endpoint under the shared login server URL.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceAiPai, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        // A non-empty error stops the login before anything is saved or parsed.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        else
        {
            // The logicid is stored before the status is checked, so a rejected login still
            // updates it.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
        }
        // strList[0] always exists after Split; the later indexes depend on the server sending the
        // full record.
        string[] strList = loginWWW.text.Split(new char[] { ',' });
        string status = String.Empty;
        string logic = String.Empty;
        status = strList[0];
        switch (status)
        {
            case Regist_Succeed_New_User:
                // The id must fit a uint; a value such as 4294967296 throws OverflowException.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new Uri(logic);
                // ConnectServer runs to completion before NetManager.Connected is read.
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    // Failure to reach the gateway closes the network after ending the loading
                    // screen and showing the tip.
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                    TipManager.GetInstance().ShowTip(20054);

                    NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:

                // Both success statuses overwrite udid, account.id, mess and uri in the same
                // order.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            // Tip 21 serves both the account-missing and wrong-password statuses.
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "7":
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            // Any other status returns without touching the loading screen.
            default:
                break;
        }
    }

    /// <summary>
    /// 安智
    /// </summary>
    public IEnumerator LoginAnZhi(string sid, int logicid)
    {
        //显示正在连接动画
        LoadingControl.GetInstance().StartLoading(LoadingType.Type_MainMenu, false, 0);

        // The channel session id is posted as sid, alongside the same common fields as the other
        // channel methods.
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("sid", sid);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        // Channel is cast to short and posted as text, as in LoginUC.
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        account.name = name;
        Debug.Log("customChannel : " + Channel);
        // The endpoint comes from LoginInterfaceAnZhi, appended to the shared login server URL.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceAnZhi, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        // On a transport failure, the loading screen is ended and tip 20054 is shown before
        // returning.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        else
        {
            // The logicid is persisted as soon as a reply body arrives, under the key shared by
            // all channels.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
        }
        // The reply uses the same comma-separated layout parsed by every other channel method.
        string[] strList = loginWWW.text.Split(new char[] { ',' });
        string status = String.Empty;
        string logic = String.Empty;
        status = strList[0];
        switch (status)
        {
            case Regist_Succeed_New_User:
                // Parsing the id throws on non-numeric text, which leaves the loading animation
                // running.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    // The optional fifth field sets account.isGM only when present and no larger
                    // than 255.
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new Uri(logic);
                // The gateway connection is awaited here; the check below reads its outcome.
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    // A failed gateway connection ends the loading screen, shows tip 20054 and
                    // closes the network.
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                    TipManager.GetInstance().ShowTip(20054);

                    NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:

                // The existing-actor status repeats the new-user parsing and connection steps.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (UInt16)uri.Port, (int)NetType.GATEWAY_NET));
                if (NetManager.GetInstance().Connected == true)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            // Rejection statuses show their tips and end the loading screen, as in the other
            // channel methods.
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "7":
                // Status "7" shows the version error text from index 2537 of Config.ConfigString.
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
                break;
            // Unlisted statuses leave all state and the loading screen unchanged.
            default:
                break;
        }
    }

}
