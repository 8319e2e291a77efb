/// <summary>
/// An item that works when used (bags, medicine, cards): the server applies the effect, the
/// backpack loses one.
/// </summary>
public class AbsPropInstant : BackpackData
{
    public override PropType GetPropType()
    {
        BackpackInfo info = GetInfo();
        return info != null ? info.typeId : PropType.NORMAL;
    }

    public void BeUse()
    {
        BackpackController bc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        bc.RemoveItem(id, 1);
    }
}
