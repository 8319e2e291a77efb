/// <summary>
/// An item whose effect waits for the next fight: using it moves one into the prop list, whose
/// spell (the item's effect id) the battle casts for the attacking fleet.
/// </summary>
public class AbsPropDelay : BackpackData
{
    public override PropType GetPropType()
    {
        BackpackInfo info = GetInfo();
        return info != null ? info.typeId : PropType.NORMAL;
    }

    public void AddToProp()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        PropController pc = player.GetHandler(HandlerType.Prop) as PropController;
        BackpackData one = BackpackDataFactory.CreatProp(id);
        one.num = 1;
        pc.GetPropList().Add((AbsPropDelay)one);
        (player.GetHandler(HandlerType.Backpack) as BackpackController).RemoveItem(id, 1);
    }

    public SpellInfo GetSpellInfo()
    {
        BackpackInfo info = GetInfo();
        return info != null ? SpellPool.GetInfo(info.effect) : null;
    }
}
