/*
 * Receives JSON callback strings from the Huawei game SDK, reads callbackType, code and data from
 * each one, and routes the message to one handler per type. The handlers write init and login
 * state into static HuaweiConfig fields and drive panels, tips and account flow. Only the first
 * instance is kept across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class HuaweiCallbackMessage : MonoBehaviour {
	private static HuaweiCallbackMessage instance;
	static Dictionary<string,int> list;
	/// <summary>
	/// This runs in Start, so the first object to start becomes the kept instance, and any later
	/// copy, such as one created again when a scene reloads, destroys itself.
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
	public void OnHuaweiGameSdkCallback(string jsonstr)
	{
		log("OnHuaweiGameSdkCallback - OnHuaweiGameSdkCallback message: jsonstr=" + jsonstr);
		// Every message must carry callbackType, code and data keys, and code is converted to an
		// int before dispatch.
		JsonData t = JsonMapper.ToObject(jsonstr);//解析传过来的json字符串
		string CallbackType = (string)t["callbackType"];
		int code = (int)t["code"];
		JsonData data = t["data"];

		switch (CallbackType) 
		{
			case "InitSDK":
				this.OnInitResult(code, data);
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
			// Unknown callback types are dropped without any logging beyond the line above.
			default:
				break;
		}
	}
	/**
	 * 初始化结果
	 */ 
	private void OnInitResult(int code, JsonData msg){
		log (string.Format("HuaweiCallbackMessage - OnInitResult: code={0}, msg={1}",code,msg));
		// Init success is signalled by code 1. Any other code shows the start panel again and
		// leaves inited unchanged.
		if (code == 1) {
			log ("init succeeded");
			HuaweiConfig.inited = true;
		} else {
            log(string.Format("Failed initing Huawei game sdk, code={0}, msg={1}", code, msg));
            PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false); 
		}

	}

	/**
	 * 登录回调
	 */
	private void OnLoginResult(int code, JsonData data){
		log (string.Format("HuaweiCallbackMessage - OnLoginResult: code={0}, msg={1}",code,data));
		// Login success is also code 1, and data must then be an object holding accesstoken and
		// username. The current panel is refreshed on both paths.
		if (code == 1) {
			HuaweiConfig.token = (string)data["accesstoken"];
            HuaweiConfig.username = (string)data["username"];
            log("Login Sucess || Username : " + HuaweiConfig.username);
			HuaweiConfig.logined = true;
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
		log (string.Format("UCCallbackMessage - OnLogout: code={0}, msg={1}",code,msg));
		// The code is not checked here. The stored session is cleared, then ReLogin starts as a
		// coroutine hosted by GameManager, and then the panel is refreshed.
		HuaweiConfig.logined = false;
        HuaweiConfig.username = string.Empty;
		HuaweiConfig.token = string.Empty;
		GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/**
	 * 充值回调
	 */
	private void OnPayCallback (int code, JsonData state) {
		log (string.Format("HuaweiCallbackMessage - OnPayCallback: code={0}",code));
		// The recharge flag is cleared for every pay result. Unlike init and login, pay success
		// here is code 0, and any other code shows tip 41025.
		GameManager.IsChongZhi = false;
		if (code == 0) {
			log (string.Format ("HuaweiCallbackMessage - Result Sucess state={0}", state));		
		} else {
            TipManager.GetInstance().ShowTip(41025, null, null, null, null);
		}
	}

	private void OnExitSDK(int code, string msg){
		log (string.Format ("UCCallbackMessage - OnExitSDK: code={0}, msg={1}", code, msg));
		// Only code -702 calls AccountControl.OnExit, and every other code does nothing.
		if (code == -702) {
			AccountControl.GetInstance().OnExit();
		} else {

		}

	}
	private void log(string msg){
		// Messages are printed only while HuaweiConfig.isDebug is set.
		if (HuaweiConfig.isDebug) {
            print(msg);
        }
    }
}
