/// <summary>
/// Holds one tip entry: a numeric id and the text that TipsInfoItem shows.
/// </summary>
public class TipsInfo
{
    public int id;
    public string describe;
}
