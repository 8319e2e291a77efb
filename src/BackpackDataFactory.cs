/// <summary>
/// Makes the backpack entry for an item id: battle tokens wait in the prop list until the next
/// fight, every other item takes effect when used.
/// </summary>
public class BackpackDataFactory
{
    public static BackpackData CreatProp(int id)
    {
        BackpackInfo info = ItemPool.GetBackPackInfo(id);
        BackpackData data;
        if (info != null && IsDelay(info.typeId))
        {
            data = new AbsPropDelay();
        }
        else
        {
            data = new AbsPropInstant();
        }
        data.id = id;
        return data;
    }

    private static bool IsDelay(PropType type)
    {
        return type >= PropType.ATK_TOKEN && type <= PropType.COMMANDERTOWER_COVER_TOKEN;
    }
}
