using System.Collections.Generic;

/// <summary>
/// What one level adds to a medal of a quality; promotePropertyRatio holds "id$value" pairs
/// joined by ';'.
/// </summary>
public class MedalLvUpInfo
{
    public byte medalQuality;
    public byte level;
    public string promotePropertyRatio = string.Empty;

    private Dictionary<byte, int> promotePropDic = new Dictionary<byte, int>();

    public void AddPromoteProp(byte id, int value)
    {
        promotePropDic[id] = value;
    }

    public int GetPropById(byte id)
    {
        int value;
        promotePropDic.TryGetValue(id, out value);
        return value;
    }
}
