/*
 * Receives login, logout and exit notifications as string messages on one persistent Unity object,
 * copies the login fields into the static EFunState and refreshes the current panel. Start keeps
 * the first instance alive across scene loads and destroys any later duplicate.
 */
using System. Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using UnityEngine. UI;

public class EFunCallBack : MonoBehaviour {
    private static EFunCallBack instance;
    private void Start () {
        // A second copy, for example one created when its scene reloads, removes itself.
        if (instance != null) {
            Destroy (this.gameObject);
        } else {
            instance = this;
            DontDestroyOnLoad (this.gameObject);
        }
    }

    public void LoginOK (string jsonstr) {
        Debug.Log ("登陆获取到的信息---------------------------------------------:" + jsonstr);
        // If parsing throws a JsonException, fields assigned before the failure keep their new
        // values, isLogin is not set, and the panel is still refreshed.
        try {
            JsonData jsondata = JsonMapper.ToObject (jsonstr);
            EFunState.code = (string) jsondata["code"];
            EFunState.message = (string) jsondata["message"];
            EFunState.sign = (string) jsondata["sign"];
            EFunState.timestamp = (string) jsondata["timestamp"];
            EFunState.userid = (string) jsondata["userid"];
            EFunState.isLogin = true;
        } catch (JsonException e) {
            Debug.Log (e.Message);
        }
        Debug.Log (EFunState.code + EFunState.message + EFunState.sign + EFunState.timestamp + EFunState.userid);
        PanelManager.GetInstance ().RefrushCurrentPanel ();
    }

    public void Logout (string message) {
        // The flag is cleared first so that the account refresh and the panel refresh both see the
        // logged-out state.
        EFunState.isLogin = false;
        Login_EFunItem.instance.AccountRefresh ();
        PanelManager.GetInstance ().RefrushCurrentPanel ();
        Debug.Log ("登出成功" + message);
    }
    public void ExitApp (string message) {
        Application.Quit ();
    }
}
