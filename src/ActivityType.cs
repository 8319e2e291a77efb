/// <summary>
/// Byte-backed activity ids. Every value is set explicitly, and the values do not follow
/// declaration order. Gaps such as 10 to 14, 28 and 32 to 39 have no member. None and
/// FirstIAPReward are aliases of NULL and PURCHASE_FRIST, so the values 0 and 15 each carry two
/// names, and ToString or Enum.GetName may return either one. Casting an unlisted byte gives an
/// unnamed value, which a switch over these members sends to its default branch.
/// </summary>
public enum ActivityType : byte
{
    NULL = 0,
    SEVEN_DAY = 1,
    CLAIM_ENERGY = 2,
    OPEN_BOXES = 3,
    CLAIM_PRESTIGE = 4,
    SLOT_MACHINE = 5,
    FRUIT_MACHINE = 6,
    GROWTH_FUND = 7,
    LEVEL_REWARD = 8,
    MONTH_CARD = 9,
    PURCHASE_FRIST = 15,
    JOIN_Q = 20,
    PLAYER_LEVEL = 21,
    GUANKA_STAR = 22,
    PURCHASE_DIAMOND = 23,
    ARENA_RANK = 24,
    CLIMBING_TOWER = 25,
    CONSUME_DIAMOND = 26,
    CANG_SHU_LI_BAO = 30,
    BUILD_LEVEL_UP = 31,

    DAILY_PURCHASE_DIAMOND = 17,
    FEWDAYS_PURCHASE_DIAMOND = 16,
    PURCHASE_TIMES_SUM = 18,
    LIMIT_CAPTAIN = 19,
    MONTH_CHECK = 27,
    LIMIT_SHIP = 29,

    HONG_BAO = 50,

    GUANKA_DOUBLE_ITEM = 51,

    GUANKA_DOUBLE_GOLD = 52,

    CLIMBING_DOUBLE_GOLD = 53,

    PURCHASE_LOTTERY = 46,


    LIMIT_SHOP_DISCOUNT = 54,
    TIRO = 55, //新手保护 

    VIP_GIFT = 40, //vip等级礼包活动 
    VIP_EXP = 56, //vip活动额外送vip经验

    ENERGY_HALVED = 57,//体力减半活动

    RECRUIT_HALVED = 58,//招募卡片减半
    SINGLE_RECHARGE = 59,//  单笔充值活动	
    VIP_DAY_GIFT = 60,// vip每日礼包		
    VIP_WEEK_GIFT = 61,//  vip每周礼包	
    RECRUIT_SHIP_HALVED = 62,//  战舰招募卡片减半
    RECRUIT_SAILOR_HALVED = 63,//  士兵招募卡片减半		

    SCORE_SHOP = 64, //积分商城        
    RECHARGE_REBATE = 66, //充值返利      
    MONTH_ITEM_CARD = 67,//   月卡活动
    Regression_SEVEN_DAY = 69,// 回归七日

    CAPTAIN_RECORD = 68,//军官履历

    WEEK_ITEM_CARD = 70,//周卡活动
    LIMIT_BUY = 71,//限时抢购
    SPRING_FESTIVAL = 72,//春节折扣

    Diamond_Weekly_Cared = 73,// 钻石周卡	
    Top_up_Ranking = 74,//充值排行
    None = NULL, FirstIAPReward = PURCHASE_FRIST, CONTINUOUS_RECHARGE = 65,

}
