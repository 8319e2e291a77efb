/// <summary>
/// The arena's id as a shop (ShopType.ArenaShop); its building, and its row in Data/openSetting, is BuildingType.FIGHTHOUSE (4).
/// </summary>
public static class PlayerFactionType
{
    public const int Arena = (int)ShopType.ArenaShop;
}
