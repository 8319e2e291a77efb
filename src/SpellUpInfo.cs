/// <summary>
/// Cost of raising a captain skill from level to level + 1.
/// </summary>
public class SpellUpInfo
{
    public int level;
    public int uplevelNeedGold;
    public int needItemId;
    public int needItemNum;
}
