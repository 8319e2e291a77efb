// Stand-in for the UC channel sign-in and billing SDK wrapper: init marks it ready, no sign-in completes.
using UnityEngine;

public static class UCConfig
{
    public static bool inited;
    public static bool debugMode;
    public static int logLevel;
    public static int orientation;
    public static int loginUISwitch;
    public static int cpid;
    public static int gameid;
    public static int serverid;
    public static string servername = string.Empty;
    public static bool enablePayHistory;
    public static bool enableLogout;
}

public static class UCGameSdk
{
    public static void setLogLevel(int level) { UCConfig.logLevel = level; }
    public static void setOrientation(int orientation) { UCConfig.orientation = orientation; }
    public static void setLoginUISwitch(int loginUISwitch) { UCConfig.loginUISwitch = loginUISwitch; }

    /// <summary>
    /// Copies every argument into UCConfig before it sets inited.
    /// </summary>
    public static void initSDK(bool debugMode, int logLevel, int cpid, int gameid, int serverid, string servername, bool enablePayHistory, bool enableLogout)
    {
        UCConfig.debugMode = debugMode;
        UCConfig.logLevel = logLevel;
        UCConfig.cpid = cpid;
        UCConfig.gameid = gameid;
        UCConfig.serverid = serverid;
        UCConfig.servername = servername;
        UCConfig.enablePayHistory = enablePayHistory;
        UCConfig.enableLogout = enableLogout;
        UCConfig.inited = true;
    }

    public static void createFloatButton() { Debug.Log("UCGameSdk: float button asked for, none shown"); }
    /// <summary>
    /// Both arguments are ignored.
    /// </summary>
    public static void login(bool enableGameAccount, string gameAccount) { Debug.Log("UCGameSdk: login asked for, no sign-in here"); }
    public static void exitSDK() { Debug.Log("UCGameSdk: exit asked for, no exit dialog here"); }
}
