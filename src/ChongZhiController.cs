using System.Collections;
using UnityEngine;

/// <summary>
/// Recharge flow: the game asks the login server for an order, then hands the order to the
/// channel's billing SDK. Nothing here credits a purchase: the game server reports a paid order
/// with its own messages (diamonds, vip, cards).
/// </summary>
public class ChongZhiController : IHandler
{
    private bool isInitFinish = false;

    // Order service base address; the login server's until ApplyPayIpAndPort names another.
    private string payUrl = string.Empty;

    public byte indexid;
    public string orderId = string.Empty;

    public HandlerType GetHanderType()
    {
        return HandlerType.ChongZhi;
    }

    public void Init(Player oPlayer)
    {
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    private static ChongZhiController Instance
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController; }
    }

    private string PayUrl
    {
        get { return string.IsNullOrEmpty(payUrl) ? Config.LoginServerURL : payUrl; }
    }

    /// <summary>
    /// Some channels take their orders on a separate pay server whose "ip:port" the login server
    /// gives.
    /// </summary>
    public void ApplyPayIpAndPort()
    {
        GameManager.GetInstance().StartCoroutine(LoadPayAddress());
    }

    private IEnumerator LoadPayAddress()
    {
        WWW www = new WWW(Config.LoginServerURL + "payaddress");
        yield return www;
        string address = www.error == null ? www.text.Trim() : string.Empty;
        if (address.Length > 0)
        {
            payUrl = "http://" + address + "/";
        }
        else
        {
            Debug.Log("ChongZhi: no pay address, " + www.error);
        }
    }

    /// <summary>
    /// Asks for an order for recharge entry `index` (goodsId names a limited buy, or is empty);
    /// orderId is left empty when none came back.
    /// </summary>
    public IEnumerator GetPurchasedUrlAndOrder(byte index, string goodsId)
    {
        indexid = index;
        orderId = string.Empty;
        Player player = GameManager.GetInstance().GetPlayer();
        WWWForm form = new WWWForm();
        form.AddField("playerid", player.id.ToString());
        form.AddField("serverid", AccountControl.GetInstance().currentServerId);
        form.AddField("channel", (int)AccountControl.Channel);
        form.AddField("rechargetype", index);
        form.AddField("goodsid", goodsId ?? string.Empty);
        WWW www = new WWW(PayUrl + "order", form);
        yield return www;
        if (www.error == null)
        {
            orderId = www.text.Trim();
        }
        if (string.IsNullOrEmpty(orderId))
        {
            Debug.Log("ChongZhi: no order for " + index + ", " + www.error);
        }
    }

    public IEnumerator StartPurchased(byte index, string limitBuyId)
    {
        yield return GameManager.GetInstance().StartCoroutine(GetPurchasedUrlAndOrder(index, limitBuyId));
    }

    /// <summary>
    /// Starts buying recharge entry `rechargeType` through the current channel's billing.
    /// </summary>
    public static void InitiatePurchase(int rechargeType, string goodsId)
    {
        ChongZhiInfo info = RechargePool.GetChongZhiInfo(rechargeType);
        if (info == null)
        {
            Debug.Log("ChongZhi: no recharge entry " + rechargeType);
            return;
        }
        Player player = GameManager.GetInstance().GetPlayer();
        string price = info.money.ToString();
        string productName = info.dayDiamond > 0 ? info.dayDiamond.ToString() : price;
        GameManager.IsChongZhi = true;
        switch (AccountControl.Channel)
        {
            case ChannelType.Android_RusChengYou:
                RussPaySdk.StartPay(rechargeType, goodsId);
                break;
            case ChannelType.Android_YunOS:
                YunOsSDK.StartPay(rechargeType, goodsId, productName, price, Instance.PayUrl + "notify");
                break;
            case ChannelType.Android_YouLong:
                YouLongGameSDK.StartPay(AccountControl.GetInstance().currentServerId.ToString(), player.name, price, productName, rechargeType, goodsId);
                break;
            default:
                GameManager.GetInstance().StartCoroutine(PayWithoutSdk((byte)rechargeType, goodsId));
                break;
        }
    }

    // Channels without a billing SDK here still place the order; payment then stays with the server.
    private static IEnumerator PayWithoutSdk(byte index, string goodsId)
    {
        ChongZhiController controller = Instance;
        yield return GameManager.GetInstance().StartCoroutine(controller.GetPurchasedUrlAndOrder(index, goodsId));
        if (!string.IsNullOrEmpty(controller.orderId))
        {
            Debug.Log("ChongZhi: order " + controller.orderId + " placed; no billing on channel " + AccountControl.Channel);
        }
    }

    /// <summary>
    /// Test button: buys entry `index` through the same flow as a player would.
    /// </summary>
    public static void BuyMoneySelf(byte index)
    {
        InitiatePurchase(index, string.Empty);
    }
}
