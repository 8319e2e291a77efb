using UnityEngine;

/// <summary>
/// 军师碎片数据
/// </summary>
public class CaptainPieceData
{

    /// <summary>
    /// Piece id with a count held as a byte, so 0 to 255.
    /// </summary>
    public ushort pieceID;
    public byte pieceCount;
}
