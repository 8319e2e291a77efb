using System.Collections.Generic;

/// <summary>
/// The last blueprint draw, shown by DrawBlueMapPanel.ShowResult.
/// </summary>
public class DrawBlueMapResult
{
    public byte level;
    public Dictionary<byte, ushort> perfectFailDic = new Dictionary<byte, ushort>();
    public List<DrawResultItemData> resultItemDataList = new List<DrawResultItemData>();
}
