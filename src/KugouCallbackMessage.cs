/*
 * Takes a JSON callback string with callbackType, code and data fields and sends code and data to
 * one private handler per callback type. Each handler updates shared static state (KugouConfig,
 * MzwConfig, GameManager) or the UI through PanelManager and KugouSdk. Start keeps a single
 * instance alive across scene loads, so callbacks reach one object.
 */
using UnityEngine;

public class KugouCallbackMessage : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance whose Start runs, and never cleared afterwards.
    /// </summary>
    private static KugouCallbackMessage instance;

    void Start()
    {
        // A later copy destroys its own object and returns, so the first instance stays the only
        // handler.
        if (instance != null)
        {
            Object.Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void OnKugouGameSdkCallback(string jsonstr)
    {
        log("KugouCallbackMessage - OnKugouGameSdkCallback message: jsonstr=" + jsonstr);
        JsonData jd = JsonMapper.ToObject(jsonstr);
        // The casts expect callbackType to be a string and code an int in the JSON.
        string callbackType = (string)jd["callbackType"];
        int code = (int)jd["code"];
        JsonData data = jd["data"];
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
                // Only ExitSDK casts data to a string; the other handlers get the JsonData itself.
                OnExitSDK(code, (string)data);
                break;
            // Unknown callback types are ignored.
            default:
                break;
        }
    }

    private void OnInitResult(int code, JsonData msg)
    {
        log(string.Format("KugouCallbackMessage - OnInitResult: code={0}, msg={1}", code, msg));
        // Init and login treat code 1 as success, while the pay handler treats 0 as success.
        if (code == 1)
        {
            log("init succeeded");
            MzwConfig.inited = true;
        }
        else
        {
            log(string.Format("Failed initing Mzw game sdk, code={0}, msg={1}", code, msg));
            PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
        }
    }

    private void OnLoginResult(int code, JsonData data)
    {
        log(string.Format("KugouCallbackMessage - OnLoginResult: code={0}, msg={1}", code, data));
        if (code == 1)
        {
            // All three fields are stored before logined is set; the float button is then created
            // and the current panel refreshed.
            KugouConfig.username = (string)data["username"];
            KugouConfig.nickname = (string)data["nickname"];
            KugouConfig.token = (string)data["token"];
            KugouConfig.logined = true;
            KugouSdk.createFloatButton();
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
        else
        {
            log(string.Format("Failed login, code={0}, msg={1}", code, data));
            KugouSdk.destroyFloatButton();
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }

    private void OnLogout(int code, JsonData msg)
    {
        log(string.Format("KugouCallbackMessage - OnLogout: code={0}, msg={1}", code, msg));
        KugouSdk.destroyFloatButton();
    }

    private void OnPayCallback(int code, JsonData state)
    {
        log(string.Format("KugouCallbackMessage - OnPayCallback: code={0}", code));
        // Cleared whatever the result code is.
        GameManager.IsChongZhi = false;
        if (code == 0)
        {
            log(string.Format("KugouCallbackMessage - Result Sucess state={0}", state));
        }
        else
        {
            //充值失敗
        }
    }

    private void OnExitSDK(int code, string msg)
    {
        log(string.Format("KugouCallbackMessage - OnExitSDK: code={0}, msg={1}", code, msg));
        // Only code -702 leads to AccountControl's OnExit; any other code is just logged.
        if (code == -702)
        {
            AccountControl.GetInstance().OnExit();
        }
        else
        {

        }
    }

    private void log(string msg)
    {
        // Output appears only when KugouConfig.isDebug is true.
        if (KugouConfig.isDebug)
        {
            print(msg);
        }
    }
}
