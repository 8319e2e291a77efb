/// <summary>
/// One row of the battle prop table (Data/item).
/// </summary>
public class PropInfo
{
    public int id;
    public string name;
    public string icon;
}
