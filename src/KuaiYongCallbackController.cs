/*
 * Receives JSON callback strings from the KuaiYong SDK, parses callbackType, code and data, and
 * dispatches each message to a handler. The handlers update static KuaiYongConfig state or drive
 * panels and the account flow. Success codes differ per callback type, so each handler checks its
 * own value. A single instance is kept across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class KuaiYongCallbackController : MonoBehaviour {
	private static KuaiYongCallbackController instance;
	static Dictionary<string,int> list;
	/// <summary>
	/// The first object to reach Start is kept, and later duplicates destroy themselves.
	/// </summary>
	void Start() {
		if (instance != null) {
			Destroy(gameObject);
		} else {
			instance = this;
            DontDestroyOnLoad(gameObject);
		}
	}

	//接收SDK回调发送的消息
	public void OnGameSdkCallback(string jsonstr)
	{
		log("KuaiYongCallbackController - OnGameSdkCallback message: jsonstr=" + jsonstr);
		JsonData t = JsonMapper.ToObject(jsonstr);//解析传过来的json字符串
		string CallbackType = (string)t["callbackType"];
		int code = (int)t["code"];
		JsonData data = t["data"];

		// ExitSDK expects data to be a plain string, while the other types receive the JsonData as
		// it is.
		switch (CallbackType) 
		{
			case "InitSDK":
				this.OnInitResult(code,data);
				break;
			case "Login":
				this.OnLoginResult(code,data);
				break;
            case "Logout":
				this.OnLogout(code, data);
				break;
			case "Pay":
				this.OnPayCallback(code, data);
				break;
			case "ExitSDK":
				this.OnExitSDK(code, (string)data);
				break;
			default:
				break;
		}
	}
	/**
	 * 初始化结果
	 */ 
	private void OnInitResult(int code, JsonData msg){
		log (string.Format("KuaiYongCallbackController - OnInitResult: code={0}, msg={1}",code,msg));
		// Init succeeds on code 1. Otherwise the start panel is reopened and inited stays as it
		// was.
		if (code == 1) {
			log ("init succeeded");
			KuaiYongConfig.inited = true;
		} else {
            log(string.Format("Failed initing Mzw game sdk, code={0}, msg={1}", code, msg));
            PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false); 
		}

	}

	/**
	 * 登录回调
	 */
	private void OnLoginResult(int code, JsonData data){
		log (string.Format("KuaiYongCallbackController - OnLoginResult: code={0}, msg={1}",code,data));
		// Login succeeds on code 0 here, and data itself is the token string, unlike the Huawei
		// handler, which reads an object with accesstoken and username.
		if (code == 0) {
			KuaiYongConfig.token = (string)data;

			KuaiYongConfig.logined = true;
			PanelManager.GetInstance().RefrushCurrentPanel();
		} else {
			log (string.Format("Failed login, code={0}, msg={1}",code,data));
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	/**
	 * 退出登录
	 */
	private void OnLogout(int code, JsonData msg){
		log (string.Format("KuaiYongCallbackController - OnLogout: code={0}, msg={1}",code,msg));
		// Only the token is cleared before the relogin coroutine is started on GameManager and the
		// panel is refreshed.
		KuaiYongConfig.token = string.Empty;
		GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/**
	 * 充值回调
	 */
	private void OnPayCallback (int code, JsonData state) {
		log (string.Format("KuaiYongCallbackController - OnPayCallback: code={0}",code));
		// The recharge flag is cleared for every pay result. Code 1 is only logged, and other
		// codes have no further effect.
		GameManager.IsChongZhi = false;
		if (code == 1) {
			log (string.Format ("KuaiYongCallbackController - Result Sucess state={0}", state));		
		} else {

		}
	}

	private void OnExitSDK(int code, string msg){
		log (string.Format ("KuaiYongCallbackController - OnExitSDK: code={0}, msg={1}", code, msg));
		// Exit confirmation is code 0, which hands off to AccountControl.OnExit.
		if (code == 0) {
			AccountControl.GetInstance().OnExit();
		} else {

		}

	}
	private void log(string msg){
		// Logging is gated by KuaiYongConfig.isDebug.
		if (KuaiYongConfig.isDebug) {
            print(msg);
        }
    }
}
