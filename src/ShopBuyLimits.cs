/// <summary>
/// Starts at 1 for no limit.
/// </summary>
public enum ShopBuyLimits
{
    NONE_LIMIT = 1,    //无限制
    COST_LIMIT = 2,    //消费限制
    VIP_LIMIT = 3,    //vip等级限制
    BUYCOUNT_LIMIT=4,    //已购买次数限制
}
