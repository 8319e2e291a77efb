using UnityEngine;

/// <summary>
/// One reward in a list: its icon and count.
/// </summary>
public class RewardItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel labCount;
    private RewardData rewardData;

    public void SetItemValue(object item)
    {
        rewardData = item as RewardData;
        if (rewardData == null)
        {
            return;
        }
        icon.SetIcon(rewardData.GetRewardInfo());
        labCount.text = "x" + rewardData.rewardCount;
    }

    public object GetItemValue()
    {
        return rewardData;
    }
}
