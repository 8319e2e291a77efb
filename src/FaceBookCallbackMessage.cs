/*
 * Parses a JSON callback from the Facebook SDK and dispatches on callbackType to handlers for
 * login, init, logout and picture sharing. The handlers set AccountControl.IsLoginSdk, start
 * coroutines on GameManager because this static class cannot run them itself, show tips and
 * refresh the current panel. A successful login also starts a pending account binding when
 * RussCallbackMessage.IsBangDing is set.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class FaceBookCallbackMessage
{
    private static Dictionary<string, int> afr;

    public static void OnGameSdkCallback(string jsonstr)
    {
        log("FBCallbackMessage - OnGameSdkCallback message: jsonstr=" + jsonstr);
        JsonData jd = JsonMapper.ToObject(jsonstr);
        string callbackType = (string)jd["callbackType"];
        // The shape of data depends on callbackType: a string for Login, an int for SharePicture,
        // and raw JSON for Logout. Any other callbackType is ignored.
        int code = (int)jd["code"];
        JsonData data = jd["data"];
        switch (callbackType)
        {
            case "Login":
                OnLoginResult(code, (string)data);
                break;
            case "InitSDK":
                OnInitResult();
                break;

			case "Logout":
			OnLogout(code, data); 
			break;
		case "SharePicture":
			OnSharePicture(code,(int)data); 
			break;
        }
    }

    private static void OnInitResult()
    {
        log("FaceBook init success");
    }

    private static void OnLoginResult(int code, string msg)
    {
        log(string.Format("FBCallbackMessage - OnLoginResult: code={0}, msg={1}", code, msg));
        if (code == 0)
        {
            string token = FaceBookSdk.getAccessToken();
            log("login succeeded: token=" + token);
            AccountControl.GetInstance().IsLoginSdk = true;
			// The flag is cleared before the binding coroutine starts, so a later login callback
			// does not start a second binding.
			if (RussCallbackMessage.IsBangDing) {
				RussCallbackMessage.IsBangDing = false;
				GameManager.GetInstance ().StartCoroutine (RussCallbackMessage.GetInstance().LoginFaceBook (FaceBookSdk.getAccessToken (), AccountControl.instance.currentServerId));
			}
			PanelManager.GetInstance ().RefrushCurrentPanel();
        }
        else
        {
            log(string.Format("Failed login, code={0}, msg={1}", code, msg));
        }
		// This refresh also runs when the login fails, so the panel shows the state that did not
		// change.
		PanelManager.GetInstance ().RefrushCurrentPanel();
    }

		private static void OnLogout(int code, JsonData msg)
		{
			log(string.Format("OnLogout: code={0}, msg={1}", code, msg));
			AccountControl.GetInstance().IsLoginSdk = false;
			// ReLogin runs as a coroutine on GameManager right after IsLoginSdk is cleared.
			GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
			PanelManager.GetInstance().RefrushCurrentPanel();
		}

	private static void OnSharePicture(int code,int msg)
	{
		// Loading is ended before the code branches, so it closes on both success and failure.
		LoadingControl.GetInstance ().EndLoading (1);
		if (code == 0)
		{
			log("FB Share Picture Sucess"+msg);
			TipManager.GetInstance ().ShowTip (1645);
			// msg names the source of the share. The values 1, 2 and 3 are passed to
			// ApplyShareCurMissionItem, and any other value only shows the success tip.
			switch (msg)
			{
			case 1:
				ShareMissionAction.GetInstance.ApplyShareCurMissionItem (1);
				log("普通 关卡 分享 FB"+msg);
				break;
			case 2:
				
				ShareMissionAction.GetInstance.ApplyShareCurMissionItem  (2);
				log("竞技场 FB"+msg);
				break;
			case 3:
				ShareMissionAction.GetInstance.ApplyShareCurMissionItem  (3);
				log("获取新舰长 FB"+msg);
				break;
			default:
				break;
			}

		} else
		{
			TipManager.GetInstance ().ShowTip (1646);
			log("FB Share Picture Fail");
		}
	}
    private static void log(string msg)
    {
        Debug.Log(msg);
    }

}
