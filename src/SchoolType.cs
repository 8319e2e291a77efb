/// <summary>
/// Byte-backed school kinds: angel = 1 and devil = 2.
/// </summary>
public enum SchoolType : byte {
    angel = 1,
    devil = 2
}
