/// <summary>
/// Byte-backed ranks numbered contiguously from Ensign = 1 to Fleet_Admiral = 11, so comparing the
/// numbers follows declaration order.
/// </summary>
public enum CaptainRankType : byte
{
    Ensign = 1,
    Sub_Lieutenant = 2,
    Lieutenant = 3,
    Lieutenant_Commander = 4,
    Commander =5, 
    Captain =6, 
    Commodore =7, 
    Rear_Admiral = 8,
    Vice_Admiral = 9,
    Admiral = 10,
    Fleet_Admiral = 11
}
