// Stand-in for the CyreVo channel sign-in SDK wrapper: holds the user the login server names, no sign-in completes.
using UnityEngine;

public class CyreVoSDK
{
    private static CyreVoSDK instance;
    private string uid = string.Empty;
    private string userName = string.Empty;

    public static CyreVoSDK GetInstance()
    {
        if (instance == null) instance = new CyreVoSDK();
        return instance;
    }

    public string GetUID() { return uid; }
    public void SetUserId(string id) { uid = id; }
    public void SetUserName(string name) { userName = name; }

    public void Logout()
    {
        Debug.Log("CyreVoSDK: logout of " + userName);
        uid = string.Empty;
        userName = string.Empty;
    }
}
