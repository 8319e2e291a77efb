/// <summary>
/// The arena's id as a shop (ShopType.ArenaShop) and as its row in Data/openSetting.
/// </summary>
public static class PlayerFactionType
{
    public const int Arena = (int)ShopType.ArenaShop;
}
