/// <summary>
/// Byte-backed shop kinds that reuse ShopType's values: Captain = 3 and Guild = 4.
/// </summary>
public enum ShopNewType : byte
{
    Guild = 4,
    Captain = 3,
}
