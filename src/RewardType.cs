/// <summary>
/// Byte-backed reward kinds: 0 to 6, then MEDAL = 8 and EXPLOIT = 9, which leaves 7 unnamed.
/// </summary>
public enum RewardType : byte
{
    NONE = 0,
    CURRENCY = 1, //货币
    VIP = 2,
    ITEM = 3, // 道具
    SAILOR = 6,
    CAPTAIN = 5,
    WARSHIP = 4, // 战舰
    MEDAL = 8,
    EXPLOIT=9,

}
