using UnityEngine;

/// <summary>
/// An icon and amount: a currency, a backpack item or a reward.
/// </summary>
public class CurrencyOrItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel numLabel;

    private object item;

    public void SetItem(object obj)
    {
        item = obj;
        if (obj == null)
        {
            numLabel.text = string.Empty;
            return;
        }
        icon.SetIcon(TipManager.Info(obj));
        object count = TipManager.Member(obj, "rewardCount") ?? TipManager.Member(obj, "num") ?? TipManager.Member(obj, "restAmount");
        numLabel.text = count != null ? count.ToString() : string.Empty;
    }

    public object GetItem()
    {
        return item;
    }
}
