/// <summary>
/// One row of the resource levels table: a resource level of a type (1 building, 2 ship,
/// 3 captain) and the player level it opens at.
/// </summary>
public class ResourceGuankaInfo
{
    public int id;
    public int type;
    public int needLv;
}
