using UnityEngine;
public enum FunctionShieldType : byte
{
    ChimpionGame=1,    //战场荣耀
    CrossServerWar=2,    //跨服比武
    GuildWar=3,    //联盟战
    GuildMap=4,  //联盟副本
    GuildMapRank=5,    //副本伤害排名
    WarShipReform=6,   //战舰改造
    TongShang=7,   //通商
    Medal=8,   //勋章展示
    ActiveReward=9,    //活跃度奖励
    CaptainShop=10,    //舰长商店窗口
    CaptainRank=11,    //舰长排名
    CaptainRecord=12,     //舰长记录
    ResourceGuanka_Captain=13,   //军港窗口（舰长区域）
    MilitaryRank=14,     //军衔战
    FriendShop=15,      //舰长战友商店
    
    ShipSoul=16, //战舰之魂
    CrossNationUnionWar=17,    //跨国战    
    GuanKaStar=18,   //关卡星级
    SevenDay=19, //7日狂欢
    GuiZe=20,    //规则
    /// <summary>
    /// From here values are implicit, so MainWorldBoss is 21 through ViewAndPK at 27. Inserting a
    /// member here shifts every later one.
    /// </summary>
    MainWorldBoss,    //世界boss
    ShareMission,   //分享任务
    nextDayReward,   //每次拷打关卡（可领次日奖励）
    OnLineReward,   //在线奖励
    ChangeName,//修改名称
    ShowChatVIP,//显示聊天vip图标
    ViewAndPK,//查看玩家信息和pk对手
    /// <summary>
    /// Numbering is explicit again, and 28 and 29 stay unused.
    /// </summary>
    AircraftCarrier=30,//航母战
    MainMission=31,//主线任务
}
