// Stand-in for the OpenXLive billing wrapper: a payment through either provider answers unpaid.
using UnityEngine;

public class OpenXLiveController
{
    private static OpenXLiveController instance;

    public static OpenXLiveController GetInstance()
    {
        if (instance == null) instance = new OpenXLiveController();
        return instance;
    }

    public void ToAliPayProvider() { Debug.Log("OpenXLiveController: AliPay payment asked for, unpaid"); }
    public void ToPayPalProvider() { Debug.Log("OpenXLiveController: PayPal payment asked for, unpaid"); }
}
