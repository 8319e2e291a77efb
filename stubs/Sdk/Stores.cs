// Stand-in for the Android store channels' sign-in and billing SDK wrappers: init marks them ready, no sign-in completes.
using UnityEngine;

public static class MiConfig { public static bool inited; }
public static class MiGameSdk
{
    public static void initSDK() { MiConfig.inited = true; }
    public static void login() { Debug.Log("MiGameSdk: login asked for, no sign-in here"); }
}

/// <summary>
/// No call in this file sets this flag, and the same holds for VivoConfig and BDConfig.
/// </summary>
public static class OppoConfig { public static bool inited; }
public static class OppoGameSdk
{
    public static void login() { Debug.Log("OppoGameSdk: login asked for, no sign-in here"); }
    public static void exit() { Debug.Log("OppoGameSdk: exit asked for, no exit dialog here"); }
}

public static class VivoConfig { public static bool inited; }
public static class VivoGameSdk
{
    public static void login() { Debug.Log("VivoGameSdk: login asked for, no sign-in here"); }
}

public static class BDConfig { public static bool inited; }
public static class BDGameSdk
{
    /// <summary>
    /// This stays false unless something outside this file sets BDConfig.inited.
    /// </summary>
    public static bool IsInitFinish { get { return BDConfig.inited; } }
    public static void getAnnouncementInfo() { Debug.Log("BDGameSdk: announcement asked for, none here"); }
    public static void login() { Debug.Log("BDGameSdk: login asked for, no sign-in here"); }
}

public static class TencentConfig { public static bool inited; }
public class TencentPersonInfo { public string nickName = string.Empty; }
public static class TencentSdk
{
    // Filled by a completed sign-in, which never happens here.
    public static TencentPersonInfo tencentPersonInfo;
    public static void login() { Debug.Log("TencentSdk: login asked for, no sign-in here"); }
}

public static class MzwConfig { public static bool inited; }
public static class MzwSdk
{
    public static void initSDK() { MzwConfig.inited = true; }
    public static void login() { Debug.Log("MzwSdk: login asked for, no sign-in here"); }
    public static void giftCode(string code) { Debug.Log("MzwSdk: gift code " + code + " reported"); }
}

public static class M4399GameSdk
{
    public static void login() { Debug.Log("M4399GameSdk: login asked for, no sign-in here"); }
    public static void exitSDK() { Debug.Log("M4399GameSdk: exit asked for, no exit dialog here"); }
}

public static class AnZhiGameSDK
{
    public static void login() { Debug.Log("AnZhiGameSDK: login asked for, no sign-in here"); }
    public static void exitSDK() { Debug.Log("AnZhiGameSDK: exit asked for, no exit dialog here"); }
}

public static class MoYouYouSDK
{
    public static void login() { Debug.Log("MoYouYouSDK: login asked for, no sign-in here"); }
}

public static class KuaiYongConfig
{
    public static bool inited;
    public static bool isDebug;
    public static bool logined;
    public static string token = string.Empty;
    public static string uid = string.Empty;
}
public static class KuaiYongGameSDK
{
    public static void exitSDK() { Debug.Log("KuaiYongGameSDK: exit asked for, no exit dialog here"); }
}

public static class HuaweiConfig
{
    public static bool inited;
    public static bool isDebug;
    public static bool logined;
    public static bool obtainKeyFail;
    public static string token = string.Empty;
    public static string username = string.Empty;
}
public static class HuaweiSdk
{
    public static void login() { Debug.Log("HuaweiSdk: login asked for, no sign-in here"); }
}

public static class KugouConfig
{
    public static bool isDebug;
    public static bool logined;
    public static string username = string.Empty;
    public static string nickname = string.Empty;
    public static string token = string.Empty;
}
public static class KugouSdk
{
    public static void login() { Debug.Log("KugouSdk: login asked for, no sign-in here"); }
    public static void createFloatButton() { Debug.Log("KugouSdk: float button asked for, none shown"); }
    public static void destroyFloatButton() { }
}

public static class AiPaiConfig
{
    public static bool inited;
    public static bool isDebug;
    public static bool logined;
    public static string token = string.Empty;
}

public class LJSDK
{
    public static readonly LJSDK Instance = new LJSDK();
    public void Login(string ext) { Debug.Log("LJSDK: login asked for, no sign-in here"); }
    public void exit() { Debug.Log("LJSDK: exit asked for, no exit dialog here"); }
}
