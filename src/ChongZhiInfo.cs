/// <summary>
/// One row of Data/recharge: an entry the player can buy on a platform.
/// </summary>
public class ChongZhiInfo
{
    public int rechargeType;
    public RechargePlatform platform;
    public string fuhao = string.Empty;
    public int money;
    public int dayDiamond;
    // The store's SKU (what the player sees) and product id.
    public string sku = string.Empty;
    public string productId = string.Empty;
}
