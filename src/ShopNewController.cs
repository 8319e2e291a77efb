using System.Collections.Generic;

/// <summary>
/// The guild, captain and war shops shown on ShopNewPanel; curShopType is the one on screen.
/// </summary>
public class ShopNewController : IHandler
{
    private bool isInitFinish = false;
    private Dictionary<ShopType, ShopNew> shopDic = new Dictionary<ShopType, ShopNew>();

    public ShopType curShopType = ShopType.Guild;

    public HandlerType GetHanderType()
    {
        return HandlerType.ShopNew;
    }

    public void Init(Player oPlayer)
    {
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    /// <summary>
    /// An empty shop until the server has sent that one.
    /// </summary>
    public ShopNew GetShop(ShopType type)
    {
        ShopNew shop;
        if (!shopDic.TryGetValue(type, out shop))
        {
            shop = new ShopNew();
            shopDic.Add(type, shop);
        }
        return shop;
    }

    /// <summary>
    /// A shop tab: shows that shop at once and asks the server for its goods.
    /// </summary>
    public void SwitchShop(ShopType type)
    {
        curShopType = type;
        ShopAction.GetInstance().ApplyShopList((byte)type);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyShop(byte shopType, ShopNew shop)
    {
        shopDic[(ShopType)shopType] = shop;
    }

    public void RemoveGoods(byte shopType, byte pos)
    {
        GetShop((ShopType)shopType).Shop_GoodsList.RemoveAll(g => g.Pos == pos);
    }
}
