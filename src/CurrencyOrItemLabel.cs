using UnityEngine;

/// <summary>
/// A reward shown as a small icon with its name and count.
/// </summary>
public class CurrencyOrItemLabel : MonoBehaviour
{
    public UIIcon icon;
    public UILabel label;

    public void SetItem(RewardData data)
    {
        icon.SetIcon(data.GetRewardInfo());
        label.text = data.GetRewardName() + " x" + data.rewardCount;
    }
}
