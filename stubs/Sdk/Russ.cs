// Stand-in for the Russian-area sign-in, binding, sharing and billing SDK wrappers: no sign-in completes, binds and shares report no success.
using System.Collections;
using UnityEngine;

public static class RussConfig
{
    // Recharge is open unless the area's config closes it.
    public static bool OpenRecharge = true;
}

public static class RussPayCallMessage
{
    public static string PurchasePrice = string.Empty;
}

public class RussCallbackMessage
{
    private static RussCallbackMessage instance;
    public static bool IsBangDing;
    // The game's ChannelType, which lives in the game assembly.
    public System.Enum CurBangdingChannel;

    public static RussCallbackMessage GetInstance()
    {
        if (instance == null) instance = new RussCallbackMessage();
        return instance;
    }

    /// <summary>
    /// Ends on its first step without touching IsBangDing or CurBangdingChannel, so a caller
    /// waiting on it goes on at once, still unbound.
    /// </summary>
    public IEnumerator LoginFaceBook(string token, int serverId)
    {
        Debug.Log("RussCallbackMessage: binding to " + CurBangdingChannel + " asked for, not bound");
        yield break;
    }

    public IEnumerator getBdinginfo()
    {
        Debug.Log("RussCallbackMessage: binding info asked for, none bound");
        yield break;
    }
}

public static class FaceBookSdk
{
    // Set by a completed sign-in, which never happens here.
    private static string accessToken = string.Empty;

    public static void login() { Debug.Log("FaceBookSdk: login asked for, no sign-in here"); }
    public static void LoginOut() { accessToken = string.Empty; }
    public static string getAccessToken() { return accessToken; }
    public static string GetUUID() { return SystemInfo.deviceUniqueIdentifier; }
    public static void Bangding() { Debug.Log("FaceBookSdk: binding asked for, not bound"); }
    public static void ShareApp(string title, string text) { Debug.Log("FaceBookSdk: app share asked for, not shared"); }
    public static void Invite() { Debug.Log("FaceBookSdk: invite asked for, none sent"); }

    public static void SharePicture(byte[] image, string text, int id)
    {
        Debug.Log("FaceBookSdk: picture share asked for, not shared");
    }
}

public static class VkSdk
{
    private static string accessToken = string.Empty;

    public static void login() { Debug.Log("VkSdk: login asked for, no sign-in here"); }
    public static void LoginOut() { accessToken = string.Empty; }
    public static string getAccessToken() { return accessToken; }
    public static void Bangding() { Debug.Log("VkSdk: binding asked for, not bound"); }

    public static void SharePicture(byte[] image, string text, int id)
    {
        Debug.Log("VkSdk: picture share asked for, not shared");
    }
}

public static class UcubeSdk
{
    private static string accessToken = string.Empty;

    public static void login() { Debug.Log("UcubeSdk: login asked for, no sign-in here"); }
    public static string getAccessToken() { return accessToken; }
    public static void Bangding() { Debug.Log("UcubeSdk: binding asked for, not bound"); }
}
