/// <summary>
/// A row of the nation table: a nation a union belongs to in the cross-nation war.
/// </summary>
public class NationInfo
{
    public byte id;
    public string name;
    public string icon;
}
