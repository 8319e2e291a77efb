// Stand-in for the SJ channel sign-in SDK wrapper: no sign-in completes, so no account is held.
using UnityEngine;

public class SJSdk
{
    private static SJSdk instance;

    // The game's MilaNorAccount and MilaNorPlatformID live in the game assembly, which this one can't reference.
    public dynamic milaNorAccount;
    public System.Enum curMilaNorPlatformID;

    public static SJSdk GetInstance()
    {
        if (instance == null) instance = new SJSdk();
        return instance;
    }

    public void Init() { Debug.Log("SJSdk: init"); }
    public void LoginFaceBook() { Debug.Log("SJSdk: login with " + curMilaNorPlatformID + " asked for, no sign-in here"); }
    public void GotoFans() { Debug.Log("SJSdk: fans page asked for, none opened"); }
}
