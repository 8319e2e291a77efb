/*
 * Receives JSON callback strings from the SDK on a Unity object that persists across scene loads,
 * and routes each one by its callbackType to a handler. The handlers update AiPaiConfig flags,
 * refresh or show panels, clear the GameManager pay flag or call AccountControl's exit. All
 * logging goes through log, which prints only in debug mode.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 用于接收SDK回调的“桥梁”
/// </summary>
public class AiPaiCallbackController : MonoBehaviour
{

	/// <summary>
	/// Holds the first instance to reach Start; any later copy destroys its own GameObject, so only
	/// one bridge stays alive.
	/// </summary>
	private static AiPaiCallbackController instance;

	void Start ()
	{
		if (instance != null) {
			GameObject.Destroy (this.gameObject);
		}else{
			instance = this;
			GameObject.DontDestroyOnLoad (this.gameObject);
		}
	}
	
	#region callback of aipai game sdk
	/// <summary>
	/// Expects top-level keys callbackType, code (int) and data. Login expects data to be the token
	/// string and ExitSDK expects a string message. Any unknown callbackType is ignored.
	/// </summary>
	public void OnGameSdkCallback(string jsonstr)
	{
		log("MzwCallbackMessage - OnMzwGameSdkCallback message: jsonstr=" + jsonstr);
		JsonData obj = JsonMapper.ToObject(jsonstr);
		string callbackType = (string) obj["callbackType"];
		int code = (int) obj["code"];
		JsonData data = obj["data"];
		switch (callbackType)
        {
            case "InitSDK":
				OnInitResult(code, data);
				break;
            case "Login":
				OnLoginResult(code, data);
				break;
            case "Logout":
				OnLogout(code, data);
				break;
            case "Pay":
				OnPayCallback(code, data);
				break;
            case "ExitSDK":
                OnExitSDK(code, (string) data);
                break;
			default:
				break;
		}
	}
#endregion

	#region private methods for doing callback of res sdk
	
	/// <summary>
    /// Raises the init result with Mzw game SDK
    /// </summary>
    /// <param name="code">Code.</param>
    /// <param name="msg">Message.</param>
	private void OnInitResult(int code, JsonData msg)
	{
        log(string.Format("AiPaiCallbackMessage - OnInitResult: code={0}, msg={1}", code, msg));
		
        // Code 1 means success here and in login, while pay treats 0 as success.
        if (code == 1) {
            log("init succeeded");
			AiPaiConfig.inited = true;
		}
		else {
            log(string.Format("Failed initing Mzw game sdk, code={0}, msg={1}",code, msg));
            // On failure the start panel is shown again.
            PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
		}
	}

    private void OnLoginResult(int code, JsonData data)
    {
        log(string.Format("AiPaiCallbackMessage - OnLoginResult: code={0}, msg={1}",code, data));
		if (code == 1) {
            AiPaiConfig.token = (string) data;
            AiPaiConfig.logined = true;
            // The current panel is refreshed on both outcomes so it reflects the new logined
            // state.
            PanelManager.GetInstance().RefrushCurrentPanel();
		}
		else {
            log(string.Format("Failed login, code={0}, msg={1}",code, data));
            PanelManager.GetInstance().RefrushCurrentPanel();
		}
    }
	
	private void OnLogout(int code, JsonData msg) {
        log(string.Format("AIPaiCallbackMessage - OnLogout: code={0}, msg={1}",code, msg));
	}
	
	private void OnPayCallback(int code, JsonData state)
	{
        log(string.Format("AiPaiCallbackMessage - OnPayCallback: code={0}",code));
        // Code 0 only logs the state; any other code clears GameManager.IsChongZhi.
        if (code == 0)
        {
            log(string.Format("AiPaiCallbackMessage - Result Sucess state={0}", state));
        }
        else
        {
            GameManager.IsChongZhi = false;
        }
	}

    private void OnExitSDK(int code, string msg)
    {
        log(string.Format("AiPaiCallbackMessage - OnExitSDK: code={0}, msg={1}", code, msg));
        // Only -702 leads to AccountControl's exit; other codes are just logged.
        if (code == -702)
        {
            AccountControl.GetInstance().OnExit();
        }
    }
	#endregion

    private void log(string msg)
    {
        if (AiPaiConfig.isDebug)
        {
            print(msg);
        }
    }

}
