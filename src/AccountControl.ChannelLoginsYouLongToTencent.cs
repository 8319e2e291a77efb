/*
 * Signs a player in through one of six channel-specific login endpoints and, on success, opens the
 * game connection. Each coroutine shows the loading screen and posts a form to
 * Config.LoginServerURL plus a per-channel interface path. The form carries the channel
 * credentials, the three client version parts, the Channel value and the chosen logicid. The
 * comma-separated reply is split and its first field picked as a status; the two success statuses
 * fill the shared account, udid, mess and uri fields, yield to ConnectServer and then call
 * PlayerAction.InitPlayer. A transport error, a failed connection or any other listed status shows
 * a tip and ends loading slot 1, which each coroutine opens at its own start. These methods return
 * IEnumerator, so they do their work only when driven as coroutines, for example through
 * StartCoroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GameClientNet;

public partial class AccountControl : MonoBehaviour
{
    /// <summary>
    /// 游龙登陆
    /// </summary>
    public IEnumerator LoginYouLong(string token,int logicid)
    {
        // Runs the shape that all six coroutines share; the others differ from it only in their
        // form fields, their endpoint and, for KuaiYong and CyteNia, a little extra reply
        // handling.
        int customChannel = 0;
        // Loading slot 1 opened here is closed with EndLoading(1) on each listed failure path
        // below; after a successful InitPlayer this coroutine does not end it.
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("token", token);
        // The client version travels as three separate fields, v1 to v3; a reply status of "7" is
        // the one that leads to ShowVersionErrorTip below.
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        // The Channel enum is posted as its numeric value in text, so an enum member whose value
        // is 3 arrives as "3", not as its name.
        loginForm.AddField("customChannel", ((int)Channel).ToString());
        loginForm.AddField("logicid", logicid);

        // account.name takes this GameObject's name before the request is sent, so it is set even
        // when the login then fails.
        account.name = gameObject.name;

        Debug.Log("customChannel : " + Channel);

        // The URL is the shared login server base plus this channel's interface path; each
        // coroutine swaps only that second part. Passing a WWWForm makes WWW send a POST request.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceYouLong, loginForm);
        Debug.Log(loginWWW.url);
        // Yielding the WWW suspends the coroutine until the request completes, so text and error
        // are read only once the reply is in.
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);

        // Only a non-null, non-empty error counts as a transport failure; the coroutine then ends
        // loading, shows tip 20054 and stops before logicid is saved.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }

        // logicid is persisted as soon as any reply arrives, before the status is checked, so a
        // rejected login still records the logicid that was tried.
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        // The reply is comma-separated: status, numeric id, host with optional port, mess, then an
        // optional GM flag. A success status followed by 1001,h:9000,abc,1 gives udid 1001,
        // connects to host h on port 9000, passes "abc" to InitPlayer and sets isGM to 1.
        string[] strList = loginWWW.text.Split(',');

        string status = string.Empty;
        string logic = string.Empty;
        // Only the first field decides the branch; a status that matches none of the cases leaves
        // the switch with no tip and no EndLoading.
        status = strList[0];

        switch (status)
        {
            // Both success cases run the same steps and differ only in the logged text. Fields 1
            // to 3 must be present here, and field 1 must parse as a uint.
            case Regist_Succeed_New_User:
                {
                    // udid is a class field shared by all six coroutines and handed to InitPlayer;
                    // account.id is set to the same value.
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    // The GM flag is read only when a fifth field is present; otherwise
                    // account.isGM keeps whatever value it already held.
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    // uri is stored in a field rather than a local, so the resolved server address
                    // stays available after this coroutine ends.
                    uri = new System.Uri(logic);

                    // Yielding the nested coroutine waits for ConnectServer to finish before
                    // Connected is checked; Uri.Port lies within 0 to 65535, so the ushort cast
                    // keeps its value.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));

                    // InitPlayer runs only once the connection reports Connected; the failure
                    // branch ends loading, shows the same tip 20054 as a transport error and calls
                    // CloseNet.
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
                }
                break;
            // Same steps as the new-user case above; an existing account also connects with the
            // server-supplied id, host and mess.
            case Login_Succeed_Exist_Actor:
                {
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
                }
                break;
            // Account_Not_Exist and Password_Not_Correct both show tip 21, so the player sees the
            // same message for either status.
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            // Each rejection case shows its tip and ends loading without touching the network
            // connection.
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
			// "6", "7" and "9" are matched as literal strings rather than named constants, so the
			// first reply field must equal them exactly, with no surrounding spaces.
			case "6":
				TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(1);
				break;
			case "7":
				// Entry 2537 of Config.ConfigString goes to ShowVersionErrorTip instead of a
				// numeric tip id passed to ShowTip.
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
		}
	}

    /// <summary>
    /// 快用登陆
    /// </summary>
    public IEnumerator LoginKuaiYong(string token, int logicid)
    {
        // Same flow as LoginYouLong, posted to LoginInterfaceKuaiYong, with one addition: a sixth
        // reply field is stored in KuaiYongConfig.uid.
        int customChannel = 0;
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("token", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        loginForm.AddField("customChannel", ((int)Channel).ToString());
        loginForm.AddField("logicid", logicid);

        account.name = gameObject.name;

        Debug.Log("customChannel : " + Channel);

        // Only this endpoint differs from LoginYouLong in the request; the form fields are
        // identical.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceKuaiYong , loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }

        // As in LoginYouLong, logicid is saved before the status is examined.
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        string[] strList = loginWWW.text.Split(',');

        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];
        
        switch (status)
        {
            case Regist_Succeed_New_User:
                {
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    // The optional tail nests here: field 5 is read only when field 4 exists,
                    // since Length > 5 implies Length > 4. A tail of 0,u7 sets isGM to 0 and
                    // KuaiYongConfig.uid to "u7"; with only five fields the uid is left unchanged.
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                        if (strList.Length > 5)
                        {
                            KuaiYongConfig.uid = strList[5];
                        }
                    }
                    Debug.Log("Regist_Succeed_New_User");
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
                }
                break;
            case Login_Succeed_Exist_Actor:
                {
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    // Same nested read of the GM flag and uid as in the new-user branch above.
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                        if (strList.Length > 5)
                        {
                            KuaiYongConfig.uid = strList[5];
                        }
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
            // Status handling from here on matches LoginYouLong case for case.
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
        }
    }

    /// <summary>
    /// 新侓通登陆
    /// </summary>
    public IEnumerator LoginCyteNia(string passportName,string token, int logicid)
    {
        int customChannel = 0;
        // CyteNia sign-in. The form also carries passportName, the device id and the platform id;
        // otherwise the flow matches LoginYouLong.
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("passportName", passportName);
        loginForm.AddField("token", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        // Unlike the other five coroutines, the Channel value is posted under the key "channel"
        // rather than "customChannel".
        loginForm.AddField("channel", ((int)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        // idfa is filled from GameManager.GetDeviceID and platform from GameManager.GetPlatformId
        // as text; only this coroutine sends either field.
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());

        account.name = gameObject.name;

        Debug.Log("customChannel : " + Channel);

        // The endpoint used here is Config.LoginInterfaceguanghu.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceguanghu, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }

        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        string[] strList = loginWWW.text.Split(',');

        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];

        switch (status)
        {
            case Regist_Succeed_New_User:
                {
                    // Success parsing matches LoginYouLong: four required fields and an optional
                    // GM flag, with no sixth field read.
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
                }
                break;
            case Login_Succeed_Exist_Actor:
                {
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
                // Only this coroutine also calls CyteniaGameSDK.sdklogout on status "9", after the
                // tip is shown and loading has ended.
                CyteniaGameSDK.sdklogout();
				break;

			case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
				LoadingControl.GetInstance().EndLoading(1);
				break;
		}
	}


    /// <summary>
    /// 4399登陆
    /// </summary>
    public IEnumerator LoginM4399(string uid,string state, int logicid)
    {
        // The credentials here are a uid and a state string, posted as "uid" and "state"; no token
        // field is sent.
        int customChannel = 0;
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("state", state);
        loginForm.AddField("uid", uid);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        loginForm.AddField("customChannel", ((int)Channel).ToString());
        loginForm.AddField("logicid", logicid);

        account.name = gameObject.name;

        Debug.Log("customChannel : " + Channel);

        // Posted to LoginInterfaceM4399; the reply is handled exactly as in LoginYouLong.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceM4399, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }

        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        string[] strList = loginWWW.text.Split(',');

        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];

        switch (status)
        {
            case Regist_Succeed_New_User:
                {
                    // udid comes from field 1 of the reply, not from the uid argument, which is
                    // only sent in the form.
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
                }
                break;
            case Login_Succeed_Exist_Actor:
                {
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
            // Status "9" here only shows tip 20082; the SDK logout done in LoginCyteNia is not
            // repeated.
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(1);
                break;

            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(1);
                break;
        }
    }

    /// <summary>
    /// 酷狗登陆
    /// </summary>
    public IEnumerator LoginKugou(string token, string username, int logicid)
    {
        // Posts the token together with the username argument, which goes under the key "openId",
        // the same field name LoginTencent uses.
        int customChannel = 0;
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("token", token);
        loginForm.AddField("openId", username);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        loginForm.AddField("customChannel", ((int)Channel).ToString());
        loginForm.AddField("logicid", logicid);

        account.name = gameObject.name;

        Debug.Log("customChannel : " + Channel);

        // Posted to LoginInterfaceKugou; reply handling below matches LoginYouLong case for case.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceKugou, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }

        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        string[] strList = loginWWW.text.Split(',');

        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];

        switch (status)
        {
            case Regist_Succeed_New_User:
                {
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

                    // As in every success branch, loading stays on after InitPlayer; only the
                    // failure branch ends it here.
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
                }
                break;
            case Login_Succeed_Exist_Actor:
                {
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
        }
    }

    /// <summary>
    /// 腾讯登陆
    /// </summary>
    public IEnumerator LoginTencent(string openId,int logicid)
    {
        // Unlike the other coroutines, this one posts a single credential, openId, with no token.
        int customChannel = 0;
        LoadingControl.GetInstance().StartLoading(1, false, 0);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("openId", openId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);

        loginForm.AddField("customChannel", ((int)Channel).ToString());
        loginForm.AddField("logicid", logicid);

        account.name = gameObject.name;
        Debug.Log("customChannel : " + Channel);

        // The endpoint is LoginInterfaceTencent; everything after the request matches
        // LoginYouLong.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceTencent, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }

        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        string[] strList = loginWWW.text.Split(',');

        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];

        switch (status)
        {
            case Regist_Succeed_New_User:
                {
                    // udid is taken from field 1 of the reply, so the openId argument is never
                    // used as the account id.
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
                }
                break;
            case Login_Succeed_Exist_Actor:
                {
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
            // As in the other coroutines apart from LoginCyteNia, status "9" only shows tip 20082
            // and ends loading.
            case "9":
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
