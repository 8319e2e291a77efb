using System.Collections.Generic;

/// <summary>
/// One shop as the server last sent it: goods by slot, when it refreshes and what a refresh costs.
/// </summary>
public class ShopNew
{
    public string shopName = string.Empty;
    public byte Next_Refresh_Time;
    public byte Refresh_Count;
    public Currency refreshShopCost = new Currency();
    public List<ShopGoodsForPlayer> Shop_GoodsList = new List<ShopGoodsForPlayer>();
}
