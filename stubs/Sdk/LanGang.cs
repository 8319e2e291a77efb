// Stand-in for the LanGang channel sign-in SDK wrapper: init marks it ready, no sign-in completes.
using UnityEngine;

public class LanGangSDK
{
    private static LanGangSDK instance;
    public static bool inited;

    public bool isLoginOut;
    // Sub-channel code and user name come from a completed sign-in, which never happens here.
    public string channelCode = string.Empty;
    private string userName = string.Empty;

    public static LanGangSDK GetInstance()
    {
        if (instance == null) instance = new LanGangSDK();
        return instance;
    }

    public void Init() { inited = true; }
    public void Login() { Debug.Log("LanGangSDK: login asked for, no sign-in here"); }
    public void ShowPopUpWindow(string place) { Debug.Log("LanGangSDK: pop-up window '" + place + "' asked for, none shown"); }
    public string GetChannelCode() { return channelCode; }
    public string GetUserName() { return userName; }
}
