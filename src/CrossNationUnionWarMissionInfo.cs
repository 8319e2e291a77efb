/// <summary>
/// A mission of the cross-nation union war.
/// </summary>
public class CrossNationUnionWarMissionInfo
{
    public ushort id;
    public string name;
    public string description;
    public string reward;
}
