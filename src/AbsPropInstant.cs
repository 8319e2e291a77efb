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
        // A currency bag (diamond to precision part) shows what it gave; the server credits it.
        BackpackInfo info = GetInfo();
        if (info != null && info.typeId >= PropType.DIAMOND_BAG && info.typeId <= PropType.PRECISIONPART_BAG)
        {
            Currency gain = new Currency();
            gain.type = (Currency.CURRENCY_TYPE)(info.typeId - PropType.DIAMOND_BAG + 1);
            gain.restAmount = info.effect;
            TipManager.GetInstance().GetCurrencyList().Add(gain);
        }
    }
}
