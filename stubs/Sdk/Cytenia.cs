// Stand-in for the Cytenia channel sign-in and sharing SDK wrapper: no sign-in completes, shares report no success.
using UnityEngine;

public static class CyteniaConfig
{
    public static bool islogin;
}

public static class CyteniaGameSDK
{
    public static string token = string.Empty;
    public static string userid = string.Empty;

    public static void Init() { Debug.Log("CyteniaGameSDK: init"); }
    public static void SetLogout() { Debug.Log("CyteniaGameSDK: logout listener set"); }
    public static void Login() { Debug.Log("CyteniaGameSDK: login asked for, no sign-in here"); }

    public static void sdklogout()
    {
        token = string.Empty;
        userid = string.Empty;
        CyteniaConfig.islogin = false;
    }

    public static void sdkexit() { Debug.Log("CyteniaGameSDK: exit asked for, no exit dialog here"); }

    // shareInfo is the game's ShareInfo, which lives in the game assembly.
    public static void toSharePictureType(string text, string type, object shareInfo)
    {
        Debug.Log("CyteniaGameSDK: share of type " + type + " asked for, not shared");
    }
}
