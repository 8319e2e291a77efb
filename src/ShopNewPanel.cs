/*
 * Drives a shop panel that switches between guild, captain and cross-nation stores. Init builds
 * the item pool and wires the tabs, the refresh button, the confirmation dialog and the "don't ask
 * again" toggle. Refresh reads the current shop from the shop controller and fills the goods grid,
 * the currency, the refresh-cost display and the scroll icon. Choosing the cross-nation store also
 * starts the close-time countdown that Update draws each frame. The controllers come from the
 * player's handlers on every access.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ShopNewPanel : BasePanel
{
    public UIGrid itemGrid;
    public UILabel nextRefreshTime;
    public UILabel refreshCurrencyLabel;
    public UILabel ShopNameLabel;
    public CurrencyOrItem currencyLabel;
    public GameObject refreshTips;
    public UILabel tipLabel1;
    public UILabel tipLabel2;
    public GameObject tipLabelCenter;

    public GameObject crossNationObj;
    public GameObject otherObj;
    public UILabel labOil;
    public UILabel labCloseTime;

    public GameObject tipSpriteIcon;
    public UIIcon tipIcon;
    public UIIcon scrollIcon;
    public UILabel labScrollCount;
    public GameObject scrollObj;

    public UILabel label_refreshDiamond;
    public GameObject refreshObj;

    public GameObject shenHeObj;
    public UILabel labRefreshCount;

    /// <summary>
    /// True only while the cross-nation store countdown is active; Refresh sets it and Update
    /// clears it.
    /// </summary>
    private bool isInited = false;

    public UIToggle toggle;
    public GameObject tabGuild;
    public GameObject tabCaptain;
    /// <summary>
    /// Per-shop choices from the toggle to skip the refresh confirmation; they apply to the captain
    /// and guild stores.
    /// </summary>
    private bool isHideCaptainStoreTip = false;
    private bool isHideUnionStoreTip = false;

    UIItemListPool itemListPool = new UIItemListPool();

    void Update()
    {
        if (isInited)
        {
            // Shows the time left as text until it reaches zero. It then shows zeros and stops
            // updating until the cross-nation store is refreshed again.
            if (crossNationUnionWarController.storeTime.currentTimeByDouble > 0)
            {
                labCloseTime.text = TimeManager.ToStringTime((int)crossNationUnionWarController.storeTime.currentTimeByDouble);
            }
            else
            {
                labCloseTime.text = "00:00:00";
                isInited = false;
            }
        }
    }
    public override IEnumerator Init()
    {
        // The goods grid draws its item rows from this pool, using the ShopGoodsItem prefab and a
        // count of 6.
        itemListPool.Init(Config.ShopGoodsItem, 6, itemGrid.gameObject);
        UIEventListener.Get(tabGuild).onClick = delegate { shopNewController.SwitchShop(ShopType.Guild); };
        UIEventListener.Get(tabCaptain).onClick = delegate { shopNewController.SwitchShop(ShopType.Captain); };
        // The refresh button opens the confirmation first; tapping the dialog confirms and its
        // cancel button only hides it.
        UIEventListener.Get(refreshObj).onClick = delegate { ShowRefreshTips(); };
        UIEventListener.Get(refreshTips).onClick = delegate { OnRefresh(); };
        ArenaPanel.Button(refreshTips, "BtnCancel").onClick = go => HideRefreshTips();
        EventDelegate.Add(toggle.onChange, OnCheckToggle);
        yield break;
    }

    public override IEnumerator Show()
    {
        // Each time the panel is shown the "don't ask again" toggle starts unchecked.
        toggle.value = false;
        return base.Show();
    }

    #region IPanel
    public override void Refresh()
    {
        // Hidden by default and turned on again only for the captain store in examine mode.
        shenHeObj.SetActive(false);

        ShopNew guildShop = shopNewController.GetShop(shopNewController.curShopType);
        var refreshCurrency = new Currency();
        BackpackData backpackData = null;
        BackpackInfo backpackInfo = null;
        switch (shopNewController.curShopType)
        {
            case ShopType.Guild:
                otherObj.SetActive(true);
                crossNationObj.SetActive(false);
                // In examine mode the guild store hides its refresh button.
                if (AccountControl.isExamineMode)
                {
                    refreshObj.SetActive(false);
                }
                else
                {
                    refreshObj.SetActive(true);
                }
                refreshCurrency.type = Currency.CURRENCY_TYPE.GUILD_POINT;
                // The guild store uses item 2603 and the captain store uses item 2601 as a
                // possible refresh payment. The cross-nation store leaves both null, so it always
                // shows the currency cost.
                backpackData = backpackController.GetData(2603);
                backpackInfo = ItemPool.GetBackPackInfo(2603);
                List<ShopGoodsForPlayer> shopGoodsForPlayersInGuild = guildShop.Shop_GoodsList;
                itemListPool.Refresh(shopGoodsForPlayersInGuild, "SetItemValue", string.Empty);
                break;
            case ShopType.Captain:
                otherObj.SetActive(true);
                crossNationObj.SetActive(false);
                if (AccountControl.isExamineMode)
                {
                    shenHeObj.SetActive(true);
                    labRefreshCount.text = guildShop.Refresh_Count.ToString();
                }
                else
                {
                    shenHeObj.SetActive(false);
                }
                refreshCurrency.type = Currency.CURRENCY_TYPE.CAPTAIN_POINT;
                backpackData = backpackController.GetData(2601);
                backpackInfo = ItemPool.GetBackPackInfo(2601);
                List<ShopGoodsForPlayer> shopGoodsForPlayersInCaptain = guildShop.Shop_GoodsList;
                itemListPool.Refresh(shopGoodsForPlayersInCaptain, "SetItemValue", string.Empty);
                break;
            case ShopType.CrossNationUnionWar:
                otherObj.SetActive(false);
                crossNationObj.SetActive(true);
                // Starts the close-time countdown in Update.
                isInited = true;
                refreshCurrency.type = Currency.CURRENCY_TYPE.UNION_OIL;
                // Goods for this store come from the general shop controller, not from the ShopNew
                // data the other stores use.
                List<ShopWares> warList = shopController.shopWaresList;
                itemListPool.Refresh(warList, "SetItemValue", string.Empty);
                break;
            default:
                break;
        }

        // The stored next refresh value gets ":00" appended, so 12 is shown as "12:00".
        nextRefreshTime.text = guildShop.Next_Refresh_Time + ":00";
        ShopNameLabel.text = guildShop.shopName;
        labOil.text = GameManager.GetInstance().GetPlayer().unionOil.ToString();

        // The balance shown is the one for the currency type chosen in the switch above.
        refreshCurrency.restAmount = currencyController.GetCurrencyAmount(refreshCurrency.type);
        currencyLabel.SetItem(refreshCurrency);


        if (tipLabel2 != null && tipLabel1 != null)
        {
            // Shifts the tip group by a quarter of the width difference, using integer division:
            // widths 100 and 140 give an offset of -10.
            int offset = -(tipLabel2.width - tipLabel1.width) / 4;
            tipLabelCenter.transform.localPosition = new Vector3(offset, 0, 0);
        }

        // If at least one refresh item is held, the refresh is shown as costing one item and 0
        // diamonds, for example "3/1". Otherwise the diamond cost from the shop is shown, with a
        // red 0/1 in NGUI colour markup.
        if (backpackData != null && backpackData.num > 0)
        {
            tipSpriteIcon.SetActive(false);
            tipIcon.gameObject.SetActive(true);
            tipIcon.SetIcon(backpackData.GetInfo());
            refreshCurrencyLabel.text = "1 ";
            labScrollCount.text = backpackData.num + "/" + 1;
            label_refreshDiamond.text = "0";
        }
        else
        {
            tipSpriteIcon.SetActive(true);
            tipIcon.gameObject.SetActive(false);
            refreshCurrencyLabel.text = guildShop.refreshShopCost.restAmount.ToString();
            labScrollCount.text = "[ff0000]0[-]/1";
            label_refreshDiamond.text = guildShop.refreshShopCost.restAmount.ToString();
        }

        if (backpackInfo != null)
        {
            scrollIcon.SetIcon(backpackInfo);
        }

        // The scroll count and icon are shown only in the Russian area.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            scrollObj.SetActive(true);
        }
        else
        {
            scrollObj.SetActive(false);
        }
    }

    #endregion

    public void OnRefresh()
    {
        // Sends the refresh request with the current shop type cast to a byte and closes the
        // dialog.
        ShopAction.GetInstance().ApplyRefreshShop((byte)shopNewController.curShopType);
        refreshTips.SetActive(false);
    }

    public void ShowRefreshTips()
    {
        // The confirmation is skipped when the player turned it off for the current store. The
        // cross-nation store always refreshes directly.
        if (shopNewController.curShopType == ShopType.Captain && !isHideCaptainStoreTip)
        {
            refreshTips.SetActive(true);
        }
        else if (shopNewController.curShopType == ShopType.Guild && !isHideUnionStoreTip)
        {
            refreshTips.SetActive(true);
        }
        else
        {
            ShopAction.GetInstance().ApplyRefreshShop((byte)shopNewController.curShopType);
        }
        // The panel is redrawn right away in every branch, including when only the dialog was
        // opened.
        Refresh();
    }

    public void HideRefreshTips()
    {
        refreshTips.SetActive(false);
    }

    public void OnCheckToggle()
    {
        // The toggle value is saved for the store that is open when it changes; other store types
        // are ignored.
        switch (shopNewController.curShopType)
        {
            case ShopType.Captain:
                isHideCaptainStoreTip = toggle.value;
                break;
            case ShopType.Guild:
                isHideUnionStoreTip = toggle.value;
                break;
        }
    }

    /// <summary>
    /// Returns null if the ShopNew handler is not a ShopNewController.
    /// </summary>
    private ShopNewController shopNewController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew) as ShopNewController; }
    }

    private CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }

    private CrossNationUnionWarController crossNationUnionWarController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
    }

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    private ShopController shopController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop) as ShopController; }
    }
}
