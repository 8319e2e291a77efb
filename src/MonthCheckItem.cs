using UnityEngine;

/// <summary>
/// The check-in day on show: its day number, reward icon and count.
/// </summary>
public class MonthCheckItem : MonoBehaviour, IItemValue
{
    public UILabel labDay;
    public UIIcon icon;
    public UILabel labCount;
    private MonthCheckData data;

    public void SetItemValue(object item)
    {
        data = item as MonthCheckData;
        if (data == null)
        {
            return;
        }
        labDay.text = data.day.ToString();
        icon.SetIcon(data.GetRewardData().GetRewardInfo());
        labCount.text = "x" + data.rewardCount;
    }

    public object GetItemValue()
    {
        return data;
    }
}
