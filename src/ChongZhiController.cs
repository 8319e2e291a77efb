using System.Collections;
using System.Collections.Generic;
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
                GameManager.GetInstance().StartCoroutine(PayInStore(info, goodsId));
                break;
        }
    }

    /// <summary>
    /// The store's products: one a recharge entry of this platform, in entry order.
    /// </summary>
    public static List<GooglePlayProduct> GetProducts()
    {
        List<int> types = new List<int>(RechargePool.GetRechargeTable().Keys);
        types.Sort();
        List<GooglePlayProduct> products = new List<GooglePlayProduct>();
        foreach (int type in types)
        {
            ChongZhiInfo info = RechargePool.GetChongZhiInfo(type);
            products.Add(new GooglePlayProduct(type, info.sku, info.productId));
        }
        return products;
    }

    // Other channels pay in the store: an order from the login server, then the store's billing.
    private static IEnumerator PayInStore(ChongZhiInfo info, string goodsId)
    {
        ChongZhiController controller = Instance;
        LoadingControl.GetInstance().StartLoading(20);
        yield return GameManager.GetInstance().StartCoroutine(controller.GetPurchasedUrlAndOrder((byte)info.rechargeType, goodsId));
        if (string.IsNullOrEmpty(controller.orderId))
        {
            GameManager.IsChongZhi = false;
            LoadingControl.GetInstance().EndLoading(20);
            TipManager.GetInstance().ShowTip(20074);
            yield break;
        }
        GooglePlayBilling.Purchase(info.productId, controller.orderId, controller.OnPurchase);
    }

    /// <summary>
    /// The store's answer. Unpaid: tip 41025 and nothing changes. Paid: the order waits in OrderCache
    /// until the game server, told by the store, sends the diamonds, VIP and cards.
    /// </summary>
    public void OnPurchase(string sku, string order, bool paid)
    {
        GameManager.IsChongZhi = false;
        LoadingControl.GetInstance().EndLoading(20);
        if (!paid)
        {
            TipManager.GetInstance().ShowTip(41025);
            return;
        }
        OrderCache.GetInstance().AddOrder(order);
    }

    /// <summary>
    /// Test button: buys entry `index` through the same flow as a player would.
    /// </summary>
    public static void BuyMoneySelf(byte index)
    {
        InitiatePurchase(index, string.Empty);
    }
}
