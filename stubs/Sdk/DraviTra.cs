// Stand-in for the DraviTra channel sign-in, billing and event SDK wrappers: no sign-in completes, no purchase is found.
using UnityEngine;

public static class DraviTraCallbackController
{
    // The game's DraviTraLoginType as a number: 0 (Not) until a sign-in completes, which never happens here.
    public static int loginType;
}

public static class DraviTraGameSDK
{
    public static void InitAll() { Debug.Log("DraviTraGameSDK: init"); }

    public static void toSendFBEventsList(int eventId, int value)
    {
        Debug.Log("DraviTraGameSDK: event " + eventId + " (" + value + ") logged, not sent");
    }

    public static void submitExtendData(string key, long level, long exp, long itemId, long itemCount, long itemLevel, long itemType, long extra)
    {
        Debug.Log("DraviTraGameSDK: data '" + key + "' logged, not sent");
    }
}

public static class DraviTraPaySDK
{
    public static void Init() { Debug.Log("DraviTraPaySDK: init"); }
    // No store here, so no paid order is waiting to be delivered.
    public static void toFindQueryInventoryAsync() { Debug.Log("DraviTraPaySDK: inventory asked for, no paid orders"); }
}

public class DraviTraBdingFaceBook
{
    private static DraviTraBdingFaceBook instance;

    public static DraviTraBdingFaceBook Getinstance()
    {
        if (instance == null) instance = new DraviTraBdingFaceBook();
        return instance;
    }

    public void goToBdingFBaccount() { Debug.Log("DraviTraBdingFaceBook: binding asked for, not bound"); }
}
