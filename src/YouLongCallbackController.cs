/*
 * Takes a JSON string from the native SDK layer, reads callbackType, code and data, and sends each
 * message to one handler per type. Types with no case are ignored. The handlers update
 * YouLongConfig's static flags and token and ask PanelManager to refresh or show panels. Start
 * keeps a single instance across scene loads.
 */
using System.Collections.Generic;

using UnityEngine;

public class YouLongCallbackController : MonoBehaviour
{
	#region Fields (2)

	private static YouLongCallbackController instance;
	private static Dictionary<string, int> sAnimaSeqMap = null;

	#endregion Fields

	#region Methods

	private void log(string msg)
	{
		if (YouLongConfig.isDebug)
			print(msg);
	}

	public void OnGameSdkCallback(string jsonstr)
	{
		log("YouLongCallbackController - OnGameSdkCallback message: jsonstr=" + jsonstr);

		JsonData data = JsonMapper.ToObject(jsonstr);
		string callbackType = (string)data["callbackType"];
		// If callbackType, code or data is missing or of another type, these lookups or casts
		// throw, so every message needs all three fields.
		int code = (int)data["code"];
		JsonData datas = data["data"];

		switch (callbackType)
		{
			case YouLongConstants.CALLBACKTYPE_InitSDK:
				{
					OnInitResult(code, datas);
					break;
				}
			case YouLongConstants.CALLBACKTYPE_Login:
				{
					OnLoginResult(code, datas);
					break;
				}
			case YouLongConstants.CALLBACKTYPE_Logout:
				{
					OnLogout(code, datas);
					break;
				}
			case YouLongConstants.CALLBACKTYPE_Pay:
				{
					OnPayCallback(code, datas);
					break;
				}

			// The literal here equals YouLongConstants.CALLBACKTYPE_ExitSDK. Data is cast to
			// string, so for this type it must be a JSON string.
			case "ExitSDK":
				{
					OnExitSDK(code, (string)datas);
					break;
				}
		}
	}

	private void OnExitSDK(int code, string msg)
	{
		log(string.Format("YouLongCallbackController - OnExitSDK: code={0}, msg={1}", code, msg));
		if (code == YouLongStatusCode.KEY_OUT_GAME)
		{
			AccountControl.GetInstance().OnExit();
		}
	}

	private void OnInitResult(int code, JsonData msg)
	{
		log(string.Format("YouLongCallbackController - OnInitResult: code={0}, msg={1}", code, msg));
		if (code == YouLongStatusCode.INIT_SUCCESS)
		{
			log("init succeeded");
			YouLongConfig.inited = true;
		}
		else
		{
			log(string.Format("Failed initing YL game sdk, code={0}, msg={1}", code, msg));
			PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
		}
	}

	private void OnLoginResult(int code, JsonData data)
	{

		log(string.Format("YouLongCallbackController - OnLoginResult: code={0}, msg={1}", code, data));
		// Success means LOGIN_SUCESS, which is 0, while init success is 1, so these two callbacks
		// treat opposite codes as success.
		if (code == YouLongStatusCode.LOGIN_SUCESS)
		{
			YouLongConfig.token = (string)data;
			YouLongConfig.logined = true;
			// Both branches refresh the current panel, so the UI reflects the login outcome
			// whether it succeeded or failed.
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
		else
		{
			log(string.Format("Failed login, code={0}, msg={1}", code, data));
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	private void OnLogout(int code, JsonData msg)
	{
		log(string.Format("YouLongCallbackController - OnLogout: code={0}, msg={1}", code, msg));
		YouLongConfig.token = string.Empty;
		GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	private void OnPayCallback(int code, JsonData state)
	{
		log(string.Format("YouLongCallbackController - OnPayCallback: code={0}", code));
		// The flag is cleared before the code check, so failed payments clear it too.
		GameManager.IsChongZhi = false;
		// Compares with the literal 1, the same value as YouLongStatusCode.PAY_SUCESS. Any other
		// code gets only the log line above.
		if (code == 1)
		{
			log(string.Format("YouLongCallbackController - Result Sucess state={0}", state));
		}
	}


	private void Start()
	{
		if (instance != null)
		{
			// A later copy of this controller destroys its own object, leaving the first instance
			// as the one that receives callbacks.
			Destroy(gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	#endregion Methods
}
