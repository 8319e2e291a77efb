/// <summary>
/// Get and set pair for an item's value, typed only as object.
/// </summary>
public interface IItemValue
{
    void SetItemValue(object item);

    object GetItemValue();
}
