/// <summary>
/// One prize of a blueprint draw: the item id and how many.
/// </summary>
public class DrawResultItemData
{
    public ushort infoId;
    public int itemCount;
}
