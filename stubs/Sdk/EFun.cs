// Stand-in for the EFun channel sign-in SDK wrapper: no sign-in completes, so its state stays logged out.
using UnityEngine;

public static class EFunState
{
    public static bool isLogin;
    public static string code = string.Empty;
    public static string message = string.Empty;
    public static string sign = string.Empty;
    public static string timestamp = string.Empty;
    public static string userid = string.Empty;
}

public static class EFunGameSdk
{
    public static void EfunLogin() { Debug.Log("EFunGameSdk: login asked for, no sign-in here"); }
    public static void Efun_ChangeAccount() { Debug.Log("EFunGameSdk: account change asked for, no sign-in here"); }

    public static void ShowEFunPlatform(string serverId, string roleId, string roleName, string roleLevel)
    {
        Debug.Log("EFunGameSdk: platform panel for role " + roleId + " asked for, none shown");
    }
}
