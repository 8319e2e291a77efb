/// <summary>
/// Byte-backed shops numbered 1 to 5, where Captain = 3 and Guild = 4 match ShopNewType.
/// </summary>
public enum ShopType : byte
{
    NormalShop = 1,
    ArenaShop = 2,
    Guild = 4,
    Captain = 3,
    CrossNationUnionWar = 5
}
