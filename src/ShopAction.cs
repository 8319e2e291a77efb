/*
 * Sends shop requests to the server and decodes its replies into the two shop handlers and the
 * player's currencies. Every request writes a ByteBuffer and sends it with NetMsg. Replies arrive
 * through ProcessMessage, which picks a reader by message id. Each reader must take fields in
 * exactly the order and widths the server writes them, because one misread shifts every later
 * field. Shop lists go to both ShopController and ShopNewController, and a purchase removes the
 * bought slot from both, credits the good and redraws the open panel.
 */
using GameClientNet;
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// Shop requests and replies. Every shop list (normal, arena, guild, captain) has one layout:
/// shop type, next refresh hour, refreshes done, refresh cost, then the goods by slot.
/// </summary>
public class ShopAction : IAction
{
    public const ushort MSG_SHOP_LIST = 11901;
    public const ushort MSG_SHOP_LIST_RESP = 11902;
    public const ushort MSG_REFRESH_SHOP = 11903;
    public const ushort MSG_REFRESH_SHOP_RESP = 11904;
    public const ushort MSG_BUY_GOODS = 11905;
    public const ushort MSG_BUY_GOODS_RESP = 11906;
    public const ushort MSG_PLAYER_GOODS = 11907;
    public const ushort MSG_PLAYER_GOODS_RESP = 11908;
    public const ushort MSG_GEM_FOR_ENERGY = 11909;
    public const ushort MSG_GEM_FOR_ENERGY_RESP = 11910;
    public const ushort MSG_TS_LIST = 11911;
    public const ushort MSG_TS_LIST_RESP = 11912;

    /// <summary>
    /// Created on the first GetInstance call and kept for the rest of the run.
    /// </summary>
    private static ShopAction instance;

    public static ShopAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ShopAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            // A refreshed shop comes back in the same layout as a plain list, so both replies go
            // through one reader.
            case MSG_SHOP_LIST_RESP:
            case MSG_REFRESH_SHOP_RESP:
                OnApplyShopList(readBytes);
                break;
            case MSG_BUY_GOODS_RESP:
                OnBuyShopGoods(readBytes);
                break;
            case MSG_PLAYER_GOODS_RESP:
                OnGetPlayerGoods(readBytes);
                break;
            case MSG_GEM_FOR_ENERGY_RESP:
                OnApplyGemForEnergy(readBytes);
                break;
            case MSG_TS_LIST_RESP:
                OnApplyShopTsList(readBytes);
                break;
            default:
                // An unknown id is only logged, and the buffer is left unread.
                Debug.Log("Not found msgid " + msgId);
                break;
        }
    }

    public void ApplyShopList(byte shopType)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(shopType);
        NetMsg.SendMsg(MSG_SHOP_LIST, buffer);
    }

    public void ApplyRefreshShop(byte shopType)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(shopType);
        NetMsg.SendMsg(MSG_REFRESH_SHOP, buffer);
    }

    /// <summary>
    /// Wire: byte shop type, string shop name, byte next refresh hour, byte refreshes done,
    /// byte refresh currency, Int32 refresh cost, byte goods count, then per goods byte slot,
    /// Int32 goods id, Int32 count.
    /// </summary>
    public void OnApplyShopList(ByteBuffer readBytes)
    {
        ShopNew shop = new ShopNew();
        byte shopType;
        readBytes.ReadByte(out shopType);
        readBytes.ReadStringByInt16(out shop.shopName);
        readBytes.ReadByte(out shop.Next_Refresh_Time);
        readBytes.ReadByte(out shop.Refresh_Count);
        byte currencyType;
        readBytes.ReadByte(out currencyType);
        // The currency byte is cast to the Currency enum as sent.
        shop.refreshShopCost.type = (Currency.CURRENCY_TYPE)currencyType;
        readBytes.ReadInt32(out shop.refreshShopCost.restAmount);
        byte count;
        readBytes.ReadByte(out count);
        // The count is one byte, so a list holds at most 255 goods.
        for (int i = 0; i < count; i++)
        {
            ShopGoodsForPlayer goods = new ShopGoodsForPlayer();
            readBytes.ReadByte(out goods.Pos);
            readBytes.ReadInt32(out goods.id);
            readBytes.ReadInt32(out goods.goodsNum);
            // GetMallGoodsInfo returns null for an id missing from the goods table, so
            // shopGoodInfo can be null.
            goods.shopGoodInfo = ShopGoodsPool.GetMallGoodsInfo(goods.id);
            shop.Shop_GoodsList.Add(goods);
        }
        // The same ShopNew object is handed to both shop handlers, and the open panel is redrawn
        // only after both have it.
        shopController.OnApplyShopList(shopType, shop);
        shopNewController.OnApplyShop(shopType, shop);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void BuyShopGoods(byte shopType, byte pos, int goodsId, byte buyType)
    {
        ByteBuffer buffer = new ByteBuffer();
        // Fields go out in the order shop type, slot, goods id, then buy type.
        buffer.WriteByte(shopType);
        buffer.WriteByte(pos);
        buffer.WriteInt32(goodsId);
        buffer.WriteByte(buyType);
        NetMsg.SendMsg(MSG_BUY_GOODS, buffer);
    }

    /// <summary>
    /// Wire: byte shop type, byte slot, byte result (1 bought), byte currency type, Int32 that
    /// currency held after the buy. A bought slot leaves the list and its good is credited.
    /// </summary>
    public void OnBuyShopGoods(ByteBuffer readBytes)
    {
        byte shopType;
        byte pos;
        byte result;
        byte currencyType;
        int currencyLeft;
        readBytes.ReadByte(out shopType);
        readBytes.ReadByte(out pos);
        readBytes.ReadByte(out result);
        readBytes.ReadByte(out currencyType);
        readBytes.ReadInt32(out currencyLeft);
        Player player = GameManager.GetInstance().GetPlayer();
        // The currency balance is set from the server's figure whether or not the buy succeeded.
        player.SetCurrentCurrencyNum(currencyType, currencyLeft);
        if (result == 1)
        {
            // ShopController removes the slot and counts the purchase. When it holds no list for
            // this shop type, the good is looked up in ShopNewController's list instead.
            ShopGoodsForPlayer goods = shopController.RemoveGoods(shopType, pos);
            if (goods == null)
            {
                goods = shopNewController.GetShop((ShopType)shopType).Shop_GoodsList.Find(g => g.Pos == pos);
            }
            // The fallback lookup has to come before this removal, or the good would already be
            // gone.
            shopNewController.RemoveGoods(shopType, pos);
            if (goods != null)
            {
                // Only items and currencies are credited here; any other reward type still appears
                // in the tip but is not added. A currency reward adds its count to the balance
                // just set, so 200 on top of the server's 1000 gives 1200.
                RewardData reward = goods.GetRewardData();
                if (reward.rewardType == (byte)RewardType.ITEM)
                {
                    BackpackController backpack = player.GetHandler(HandlerType.Backpack) as BackpackController;
                    backpack.AddItem(reward.rewardId, reward.rewardCount, false);
                }
                else if (reward.rewardType == (byte)RewardType.CURRENCY)
                {
                    player.SetCurrentCurrencyNum((byte)reward.rewardId, player.GetCurrentCurrencyNum((byte)reward.rewardId) + reward.rewardCount);
                }
                TipManager.GetInstance().ShowAddItem(new List<RewardData>() { reward });
            }
            MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        }
        // The title bar and current panel are refreshed even when the buy failed, so they show the
        // balance the server sent.
        PlayerTitle.GetInstance().Refresh();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void GetPlayerGoods()
    {
        // A null buffer sends the id with no body; the energy and ware-list requests do the same.
        NetMsg.SendMsg(MSG_PLAYER_GOODS, null);
    }

    /// <summary>
    /// Wire: byte count, then per goods Int32 goods id and Int32 times bought today.
    /// </summary>
    public void OnGetPlayerGoods(ByteBuffer readBytes)
    {
        Dictionary<int, int> bought = new Dictionary<int, int>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            int id;
            int num;
            readBytes.ReadInt32(out id);
            readBytes.ReadInt32(out num);
            // If a goods id repeats, its last count is kept.
            bought[id] = num;
        }
        shopController.OnGetPlayerGoods(bought);
    }

    public void ApplyGemForEnergy()
    {
        NetMsg.SendMsg(MSG_GEM_FOR_ENERGY, null);
    }

    /// <summary>
    /// Wire: byte result (1 bought), Int32 energy, Int32 diamonds after the buy.
    /// </summary>
    public void OnApplyGemForEnergy(ByteBuffer readBytes)
    {
        byte result;
        int energy;
        int diamond;
        readBytes.ReadByte(out result);
        readBytes.ReadInt32(out energy);
        readBytes.ReadInt32(out diamond);
        // Result 1 means success; any other value leaves energy and diamonds as they were.
        shopController.OnApplyGemForEnergy(result == 1, energy, diamond);
    }

    public void ApplyShopTsList()
    {
        NetMsg.SendMsg(MSG_TS_LIST, null);
    }

    /// <summary>
    /// Wire: byte count, then per ware Int32 id, byte reward type, UInt16 reward id, Int32 count,
    /// Int32 price, Int16 purchases left.
    /// </summary>
    public void OnApplyShopTsList(ByteBuffer readBytes)
    {
        List<ShopWares> list = new List<ShopWares>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            ShopWares wares = new ShopWares();
            readBytes.ReadInt32(out wares.id);
            readBytes.ReadByte(out wares.rewardData.rewardType);
            // The reward id is read as an unsigned 16-bit value, narrower than the Int32 ware id
            // before it.
            readBytes.ReadUInt16(out wares.rewardData.rewardId);
            readBytes.ReadInt32(out wares.rewardData.rewardCount);
            readBytes.ReadInt32(out wares.price);
            readBytes.ReadInt16(out wares.limitCount);
            list.Add(wares);
        }
        shopController.OnApplyShopTsList(list);
    }

    private ShopController shopController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop) as ShopController; }
    }

    private ShopNewController shopNewController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew) as ShopNewController; }
    }
}
