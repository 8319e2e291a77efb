/// <summary>
/// Limited-event message ids (LimitActivityAction): each request is odd and its reply the next even
/// id. MT_RESP_BUY_LIMIT comes unasked. Ids up to 6299 that no case takes go on to FundAction.
/// </summary>
public static class MsgType
{
    /// <summary>
    /// Every id is a ushort so that it fits the 16-bit id field of a NetManager frame. All ids here
    /// lie between 6201 and 6246.
    /// </summary>
    public const ushort MT_REQ_LIMIT_ACTIVITY_LIST = 6201;
    public const ushort MT_RESP_LIMIT_ACTIVITY_LIST = 6202;
    public const ushort MT_REQ_CLAIM_ACTIVITY_REWARD = 6203;
    public const ushort MT_RESP_CLAIM_ACTIVITY_REWARD = 6204;
    public const ushort MT_REQ_LIMIT_SHOP_LIST = 6205;
    public const ushort MT_RESP_LIMIT_SHOP_LIST = 6206;
    public const ushort MT_REQ_BUY_LIMIT_GOODS = 6207;
    public const ushort MT_RESP_BUY_LIMIT_GOODS = 6208;
    /// <summary>
    /// The purchase lottery has two pairs: 6209 asks for its state and 6211 claims its reward.
    /// </summary>
    public const ushort MT_REQ_PURCHASE_LOTTERY_INFO = 6209;
    public const ushort MT_RESP_PURCHASE_LOTTERY_INFO = 6210;
    public const ushort MT_REQ_PURCHASE_LOTTERY_GET_REWARD = 6211;
    public const ushort MT_RESP_PURCHASE_LOTTERY_GET_REWARD = 6212;
    /// <summary>
    /// VIP gifts have a daily and a weekly form, each with an info pair (6213/6214 and 6215/6216)
    /// and a buy pair (6217/6218 and 6219/6220).
    /// </summary>
    public const ushort MT_REQ_VIP_DATE_GIFT_INFO = 6213;
    public const ushort MT_RESP_VIP_DATE_GIFT_INFO = 6214;
    public const ushort MT_REQ_VIP_WEEK_GIFT_INFO = 6215;
    public const ushort MT_RESP_VIP_WEEK_GIFT_INFO = 6216;
    public const ushort MT_REQ_BUY_VIP_DATE_GIFT = 6217;
    public const ushort MT_RESP_BUY_VIP_DATE_GIFT = 6218;
    public const ushort MT_REQ_BUY_VIP_WEEK_GIFT = 6219;
    public const ushort MT_RESP_BUY_VIP_WEEK_GIFT = 6220;
    public const ushort MT_REQ_APPLY_DISCOUNT = 6221;
    public const ushort MT_RESP_APPLY_DISCOUNT = 6222;
    /// <summary>
    /// The score shop uses 6223 to fetch its data and 6225 to buy from it.
    /// </summary>
    public const ushort MT_REQ_SCORE_SHOP_DATA = 6223;
    public const ushort MT_RESP_SCORE_SHOP_DATA = 6224;
    public const ushort MT_REQ_BUY_SCORE_SKOP_GOODS = 6225;
    public const ushort MT_RESP_BUY_SCORE_SKOP_GOODS = 6226;
    public const ushort MT_REQ_RECHARGE_REBATE = 6227;
    public const ushort MT_RESP_RECHARGE_REBATE = 6228;
    public const ushort MT_REQ_LIMIT_BUY_DATA = 6229;
    public const ushort MT_RESP_LIMIT_BUY_DATA = 6230;
    public const ushort MT_REQ_NEXT_LIMIT_BUY_START_TIME = 6231;
    public const ushort MT_RESP_NEXT_LIMIT_BUY_START_TIME = 6232;
    public const ushort MT_REQ_REFRUSH_SPRING_FESTIVAL = 6233;
    public const ushort MT_RESP_REFRUSH_SPRING_FESTIVAL = 6234;
    public const ushort MT_REQ_EXCHANGE_SPRING_ITEM = 6235;
    public const ushort MT_RESP_EXCHANGE_SPRING_ITEM = 6236;
    /// <summary>
    /// Two red-point queries follow, one for limited activities (6237) and one for TIRO (6239).
    /// </summary>
    public const ushort MT_REQ_LIMIT_ACTIVITY_REDPOINT = 6237;
    public const ushort MT_RESP_LIMIT_ACTIVITY_REDPOINT = 6238;
    public const ushort MT_REQ_TIRO_REDPOINT = 6239;
    public const ushort MT_RESP_TIRO_REDPOINT = 6240;
    public const ushort MT_REQ_TIRO_DATA = 6241;
    public const ushort MT_RESP_TIRO_DATA = 6242;
    public const ushort MT_REQ_GET_TIRO_DIM = 6243;
    public const ushort MT_RESP_GET_TIRO_DIM = 6244;
    /// <summary>
    /// No constant here takes 6245, and none pairs with 6246 as its request.
    /// </summary>
    public const ushort MT_RESP_BUY_LIMIT = 6246;
}
