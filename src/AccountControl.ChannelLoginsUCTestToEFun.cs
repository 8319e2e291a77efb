/*
 * Coroutines that log a player in through several channel-specific login endpoints and then hand
 * off to the game server. Each one builds a form with a channel credential, the three client
 * version parts and logicid, posts it to Config.LoginServerURL joined with a per-channel path,
 * waits for the reply, and splits the comma-separated text. The first field picks a branch. The
 * two success statuses store the account id, build an http URI from the third field and wait on
 * ConnectServer before calling PlayerAction.InitPlayer. The other recognised statuses show a tip
 * and end the loading indicator. All the methods write the partial class's shared udid, mess, uri
 * and account fields, so the latest login to finish decides their values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using GameClientNet;
using UnityEngine;

/// <summary>
/// 网络连接
/// </summary>
public partial class AccountControl : MonoBehaviour
{
    /*UC玩家登陆*/
    public IEnumerator LoginUCTest(string sid, int logicid)
    {

        int customChannel = 0;

        // Runs as a Unity coroutine, so the caller has to start it with StartCoroutine. It pauses
        // once for the HTTP reply and, on success, again for the server connection. Loading slot 1
        // is opened here and is ended by each failure branch below; on the connected success path
        // this method does not end it.
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();

        // The credential key is the only field that differs between most methods here: UC sends
        // sid, while the others send ssoid, userId, accessToken or access_token.
        loginForm.AddField("sid", sid);
        // The client version goes out as three separate fields. GetClientVersion is called once
        // per field, so each field reads the value current when the form is built.
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        // Unlike the other methods, which send the Channel field, UC always sends
        // ChannelType.Android_UC, cast to short and written as decimal text, whatever Channel
        // currently holds.
        loginForm.AddField("customChannel", ((short)ChannelType.Android_UC).ToString());

        loginForm.AddField("logicid", logicid);
        account.name = name;
        Debug.Log("customChannel : " + ChannelType.Android_UC);
        // Passing a WWWForm makes this a POST to the login server base URL joined with the UC
        // interface path. The request starts as soon as the WWW object is constructed.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceUC, loginForm);

        Debug.Log(loginWWW.url);
        // Yielding a WWW suspends the coroutine until the download finishes or fails, so text and
        // error are complete on the lines below.
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        // Only a non-null, non-empty error counts as a transport failure. Any other reply goes on
        // to be parsed, whatever its body contains.
        if (loginWWW.error != null && !loginWWW.error.Equals(System.String.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else {
            // logicid is saved before the status is checked, so it is remembered for every reply
            // that arrived, including Account_Locked and Server_WeiHu replies.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();

            // Field 0 of the reply is the status. The success statuses need at least four fields
            // (id, logic server host and port, mess value) plus an optional fifth. With fewer than
            // four fields, strList[3] throws IndexOutOfRangeException and the coroutine stops
            // without ending the loading indicator.
            string[] strList = loginWWW.text.Split(',');
            string status = String.Empty;
            string logic = String.Empty;

            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    // uint.Parse throws on non-numeric or negative text. The parsed value is
                    // stored in both udid and account.id, so later code can read either one.
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    // The server sends only host and port, so the scheme is prepended to let Uri
                    // parse it. For example, a field host:8000 gives uri.Host host and uri.Port
                    // 8000, and a field with no port gives the http default of 80.
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    // The fifth field is optional. With exactly four fields, account.isGM keeps
                    // whatever value it had before. byte.Parse throws for text outside 0 to 255.
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }

                    Debug.Log("Regist_Succeed_New_User");
                    // uri is a class field, so the last parsed logic server address stays
                    // available after this coroutine ends.
                    uri = new Uri(logic);

                    // Yielding StartCoroutine waits for ConnectServer to run to completion before
                    // Connected is read below. Uri limits ports to 0 through 65535, so the ushort
                    // cast keeps the value intact. The 200 is passed through unchanged.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
                    // NetManager's Connected flag after the attempt decides between handing off to
                    // the player and tearing down the connection.
                    if (NetManager.GetInstance().Connected)
                    {
                        // InitPlayer receives the udid and mess parsed above, and it runs only
                        // when the connection is up.
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        // When the connection fails, loading is ended, the same tip 20054 as an
                        // HTTP error is shown, and CloseNet closes whatever the failed attempt
                        // left open.
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                // This branch handles the reply exactly like the new-user branch except for the
                // log text. A change to one branch has to be repeated in the other and in every
                // other login method here.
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

                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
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
                // Account_Not_Exist and Password_Not_Correct both show tip 21, so the player sees
                // the same message for either status.
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                // Each named failure status shows its own tip id and ends loading slot 1. None of
                // them touches udid, account or the network.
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
                // Statuses 6, 7 and 9 are matched as literal strings rather than named constants,
                // so they are compared against the raw first field of the reply.
                case "6":
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    // This branch shows the text at Config.ConfigString index 2537 through
                    // ShowVersionErrorTip, instead of passing a tip id.
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                // Server_WeiHu shows tip 50020. Like the other failure statuses, it runs after
                // logicid has already been saved.
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                default:
                    break;
            }
        }
        yield break;
    }
    /*oppo*/
    public IEnumerator LoginOppo(string ssoid,string token, int logicid)
    {

        int customChannel = 0;

        // Follows the same flow as LoginUCTest. The credential here is an ssoid plus a token, and
        // the channel sent is the current Channel value.
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();

        loginForm.AddField("ssoid", ssoid);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        // customChannel comes from Channel cast to short, so the value posted depends on what
        // Channel was set to before this coroutine started.
        loginForm.AddField("customChannel", ((short)Channel).ToString());

        loginForm.AddField("logicid", logicid);
        // The token field is the only field added compared with the UC form. Both ssoid and token
        // are posted as the caller passed them.
        loginForm.AddField("token", token);
        account.name = name;
        Debug.Log("customChannel : " + Channel);
        // Config.LoginInterfaceOppo supplies the endpoint path appended to the shared login server
        // base URL.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceOppo, loginForm);
        
        Debug.Log(loginWWW.url);
        // The coroutine stays suspended here until the request completes, so the lines below see
        // the final text and error.
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        // A non-empty error ends loading and shows tip 20054 without saving logicid or parsing the
        // body.
        if (loginWWW.error != null && !loginWWW.error.Equals(System.String.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else {
            // As in LoginUCTest, logicid is saved before the status is known.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();

            // The reply layout, and what happens on short or malformed replies, are the same as in
            // LoginUCTest: four fields are required on the success branches.
            string[] strList = loginWWW.text.Split(',');
            string status = String.Empty;
            string logic = String.Empty;

            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    // The logic server field becomes an http URI so that Host and Port can be read
                    // from it below.
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }

                    Debug.Log("Regist_Succeed_New_User");
                    uri = new Uri(logic);

                    // Waits for ConnectServer to finish, then checks NetManager.Connected to
                    // choose between InitPlayer and cleanup.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
                    if (NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        // CloseNet runs only after the failed attempt, after the tip has been
                        // shown and loading has been ended.
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                // Same parsing and connection steps as the branch above; only the log text
                // differs.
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

                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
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
                // The failure statuses here map to the same tip ids as in LoginUCTest.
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
                default:
                    break;
            }
        }
        yield break;
    }
    /*小米*/
    public IEnumerator LoginMi(string userId,string session, int logicid)
    {

        int customChannel = 0;

        // Posts userId and session to Config.LoginInterfaceMi. Everything from the request onward
        // matches LoginOppo.
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();

        loginForm.AddField("userId", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        // As in LoginOppo, the channel number comes from the Channel field at the moment the form
        // is built.
        loginForm.AddField("customChannel", ((short)Channel).ToString());

        loginForm.AddField("logicid", logicid);
        // session is posted alongside userId, and both are sent exactly as the caller passed them.
        loginForm.AddField("session", session);
        account.name = name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceMi, loginForm);

        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        // A transport error leaves PlayerPrefs untouched, because the save happens only in the
        // other branch.
        if (loginWWW.error != null && !loginWWW.error.Equals(System.String.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();

            // Field 0 selects the branch. Fields 1 to 3 are required for success, and field 4 is
            // optional.
            string[] strList = loginWWW.text.Split(',');
            string status = String.Empty;
            string logic = String.Empty;

            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    // The user id from the server replaces any earlier udid and account.id, even
                    // from a login on another channel.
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

                    // Uses the same ConnectServer call and arguments as every other login method
                    // here.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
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
                case Login_Succeed_Exist_Actor:
                    // Identical to the new-user branch apart from the log text.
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

                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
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
                // As in the other methods, this status and Password_Not_Correct share tip 21.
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
                default:
                    break;
            }
        }
        yield break;
    }
    /*百度*/
    public IEnumerator LoginBD(string userId, int logicid)
    {

        int customChannel = 0;

        // Uses the same loading slot 1 as the other methods, and failure branches end that same
        // slot.
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();

        // The argument named userId is posted under the key accessToken.
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        // Here logicid is added before customChannel. The fields are the same as in LoginOppo,
        // without token.
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        account.name = name;
        Debug.Log("customChannel : " + Channel);
        // Config.LoginInterfaceBD selects the endpoint path for this channel.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceBD, loginForm);

        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        // Same transport-error rule as the other methods: only a non-null, non-empty error skips
        // parsing.
        if (loginWWW.error != null && !loginWWW.error.Equals(System.String.Empty))
        {

            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else {


            // The logicid is saved here even if the reply's status turns out to be a failure.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();

            string[] strList = loginWWW.text.Split(',');
            string status = String.Empty;
            string logic = String.Empty;

            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    // Parsing of fields 1 to 4 is the same as in LoginUCTest, with the same
                    // exceptions on short or non-numeric replies.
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

                    // The connect step blocks this coroutine until ConnectServer has finished.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
                    if (NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        // This failure path leaves udid, account.id and uri set from the reply
                        // even though no connection was made.
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    // Same steps as the new-user branch above.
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

                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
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
                default:
                    break;
            }
        }
        yield break;
    }
    /*360*/
    public IEnumerator Login360(string token, int logicid)
    {

        int customChannel = 0;

        // Same flow as LoginOppo, with one addition: on success it reads up to three more reply
        // fields when Channel is ChannelType.Android_360.
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();

        // The token argument is posted under the key access_token.
        loginForm.AddField("access_token", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        loginForm.AddField("customChannel", ((short)Channel).ToString());

        loginForm.AddField("logicid", logicid);
        account.name = name;
        Debug.Log("customChannel : " + Channel);
        // Config.LoginInterface360 supplies the endpoint path.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface360, loginForm);

        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        // On a transport error, the extra fields are never read and the SDK is not updated.
        if (loginWWW.error != null && !loginWWW.error.Equals(System.String.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();

            // Fields 0 to 4 follow the shared layout, and fields 5 to 7 are read only by the
            // Android_360 blocks below.
            string[] strList = loginWWW.text.Split(',');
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
                    // Fields 5 to 7 are read only when Channel equals ChannelType.Android_360, and
                    // each one is optional, defaulting to an empty string. For a reply with six
                    // fields, p360id and p360Name are set and p360Nick stays empty.
                    if (Channel == ChannelType.Android_360) {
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
                        // The three values go to P360GameSdk.setQihooUserInfo before the
                        // connection attempt, so the SDK receives them even if ConnectServer later
                        // fails.
                        P360GameSdk.setQihooUserInfo(p360id,p360Name,p360Nick);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    uri = new Uri(logic);

                    // The connection attempt happens after the SDK call, so it uses only the host
                    // and port from field 2.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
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
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    // Same extra parsing as the new-user branch. Both blocks must stay in step if
                    // the reply layout changes.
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
                        // Called with whatever fields were present. Missing ones are passed as
                        // empty strings.
                        P360GameSdk.setQihooUserInfo(p360id, p360Name, p360Nick);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new Uri(logic);

                    // Waits for ConnectServer and then checks Connected, as in the other branches.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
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
                // Failure statuses are handled as in the other methods and do not read fields 5 to
                // 7.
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
                default:
                    break;
            }
        }
        yield break;
    }
    /*亿方渠道*/
    public IEnumerator LoginEFun(string userId, int logicid)
    {

        int customChannel = 0;

        // Loading starts before any field is read from EFunState.
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();
        // The credential fields are read from EFunState, so its timestamp, userid and sign must be
        // set before this coroutine starts. sign is posted under the key signature.
        loginForm.AddField("timestamp", EFunState.timestamp);
        loginForm.AddField("userid", EFunState.userid);
        loginForm.AddField("signature", EFunState.sign);
        // In this form logicid comes before the version fields. The other methods post the version
        // fields first.
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        // The channel number is posted under the key channel, not customChannel as in the other
        // methods.
        loginForm.AddField("channel", ((short)Channel).ToString());
        account.name = name;
        Debug.Log("customChannel : " + Channel);
        // The endpoint path comes from Config.loginInterfaceEFun, with a lower-case first letter,
        // unlike the other interface members.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.loginInterfaceEFun, loginForm);

        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        // On a transport error, IsLoginSdk is not changed, because it is set only in the other
        // branch.
        if (loginWWW.error != null && !loginWWW.error.Equals(System.String.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            // IsLoginSdk becomes true as soon as the HTTP request succeeds and before the status
            // is examined. It is therefore true for Account_Locked, Server_WeiHu and unmatched
            // replies as well as for successful logins.
            IsLoginSdk = true;
            // Parsing from here on is the same as in LoginUCTest, including the four-field
            // requirement on success.
            string[] strList = loginWWW.text.Split(',');
            string status = String.Empty;
            string logic = String.Empty;

            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    // The id from the reply is written to both udid and account.id.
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

                    // As elsewhere, ConnectServer must finish before Connected is checked.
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
                        // Closes the network after a failed connect, as in the other methods.
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    // Identical to the new-user branch apart from the log text.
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
                // The failure statuses below use the same tip ids as every other method in this
                // class part.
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
                default:
                    break;
            }
        }
        // Ends the coroutine. On the success path, loading slot 1 is still open at this point.
        yield break;
    }
}
