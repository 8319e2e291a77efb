using UnityEngine;

/// <summary>
/// One goods slot of ShopNewPanel: name, count and price; buying pays the good's currency, and a
/// shortfall opens the tip that pays it in diamonds (the buy then goes out as a diamond buy).
/// </summary>
public class ShopGoodsItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel labName;
    public UILabel labGoodsCount;
    public UILabel labPrice;
    public UISprite currencySprite;
    public GameObject buyButtonObj;

    private ShopGoodsForPlayer goods;

    public void SetItemValue(object item)
    {
        goods = (ShopGoodsForPlayer)item;
        Currency price = goods.GetPrice();
        labName.text = goods.shopGoodInfo != null ? goods.shopGoodInfo.name : goods.id.ToString();
        labGoodsCount.text = "x" + goods.goodsNum;
        labPrice.text = price.restAmount.ToString();
        currencySprite.spriteName = price.spriteName;
        if (goods.shopGoodInfo != null)
        {
            icon.SetIcon(goods.shopGoodInfo);
        }
        UIEventListener.Get(buyButtonObj).onClick = delegate { OnBuy(); };
    }

    public object GetItemValue()
    {
        return goods;
    }

    public void OnBuy()
    {
        Currency price = goods.GetPrice();
        if (currencyController.UseCurrency(price.type, price.restAmount, gameObject, "BuyWithDiamond"))
        {
            Buy(0);
        }
    }

    // Called back by CurrencyToDimTip once the shortfall is paid in diamonds.
    public void BuyWithDiamond()
    {
        Buy(1);
    }

    private void Buy(byte buyType)
    {
        ShopAction.GetInstance().BuyShopGoods((byte)shopNewController.curShopType, goods.Pos, goods.id, buyType);
    }

    private CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }

    private ShopNewController shopNewController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew) as ShopNewController; }
    }
}
