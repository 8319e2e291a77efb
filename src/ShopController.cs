/*
 * Stores each shop list the server sends under its shop type, counts goods bought, holds the ware
 * list and finishes energy purchases for ShopAction. The shop type of the last list to arrive
 * decides which shop Shop_GoodsList and refreshShopCost read. Init only marks the handler ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop state: every shop list the server sent, by shop type; Shop_GoodsList and refreshShopCost
/// are those of the shop last asked for.
/// </summary>
public class ShopController : IHandler
{
    private bool isInitFinish = false;
    private Dictionary<byte, ShopNew> shopDic = new Dictionary<byte, ShopNew>();
    private Dictionary<int, int> boughtGoods = new Dictionary<int, int>();
    private byte curShopType;

    public List<ShopWares> shopWaresList = new List<ShopWares>();
    /// <summary>
    /// Set when energy is bought from the energy button rather than the shop.
    /// </summary>
    public bool isNormalBuyEnergy;

    public HandlerType GetHanderType()
    {
        return HandlerType.Shop;
    }

    public void Init(Player oPlayer)
    {
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public List<ShopGoodsForPlayer> Shop_GoodsList
    {
        get
        {
            ShopNew shop;
            // With no list for the current type, a new empty list is returned, so changes made to
            // it are not kept.
            return shopDic.TryGetValue(curShopType, out shop) ? shop.Shop_GoodsList : new List<ShopGoodsForPlayer>();
        }
    }

    public int refreshShopCost
    {
        get
        {
            ShopNew shop;
            // The cost is 0 until a list for the current type has arrived.
            return shopDic.TryGetValue(curShopType, out shop) ? shop.refreshShopCost.restAmount : 0;
        }
    }

    public void OnApplyShopList(byte shopType, ShopNew shop)
    {
        curShopType = shopType;
        // A newer list for the same type replaces the old one.
        shopDic[shopType] = shop;
    }

    public ShopGoodsForPlayer RemoveGoods(byte shopType, byte pos)
    {
        ShopNew shop;
        if (!shopDic.TryGetValue(shopType, out shop))
        {
            return null;
        }
        ShopGoodsForPlayer goods = shop.Shop_GoodsList.Find(g => g.Pos == pos);
        if (goods != null)
        {
            shop.Shop_GoodsList.Remove(goods);
            int num;
            // TryGetValue leaves num at 0 for an id not yet counted, so a first purchase records
            // 1.
            boughtGoods.TryGetValue(goods.id, out num);
            boughtGoods[goods.id] = num + 1;
        }
        return goods;
    }

    public void OnGetPlayerGoods(Dictionary<int, int> bought)
    {
        // The server's counts replace the local ones wholesale, dropping purchases counted only by
        // RemoveGoods.
        boughtGoods = bought;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyShopTsList(List<ShopWares> list)
    {
        shopWaresList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyGemForEnergy(bool success, int energy, int diamond)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        if (success)
        {
            player.Energy = energy;
            player.Diamond = diamond;
            MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        }
        // The energy-button flag is cleared on success and on failure alike.
        isNormalBuyEnergy = false;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public IEnumerator ShowShopPanelActive()
    {
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShopPanel, false, false));
    }
}
