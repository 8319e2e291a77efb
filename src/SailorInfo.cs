/// <summary>
/// One row of the sailor table (Data/sailor): a sailor of a post type, quality and level.
/// </summary>
public class SailorInfo
{
    public ushort infoId;
    public string name;
    public string icon;
    public byte quality;
    public byte tinyTypeId;
    public byte level;

    public string GetQualitySpriteName()
    {
        return Config.GetQualityForSpriteName(quality);
    }

    public string GetTinyTypeSpriteName()
    {
        return "sailor_type_" + tinyTypeId;
    }
}
