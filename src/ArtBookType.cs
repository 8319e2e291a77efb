/// <summary>
/// Byte-backed art book kind with a single member, WARSHIP = 1.
/// </summary>
public enum ArtBookType : byte
{
    WARSHIP = 1,
}
