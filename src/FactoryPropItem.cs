using UnityEngine;

/// <summary>
/// One item a shipyard level can drop; the level's drop list names item ids only.
/// </summary>
public class FactoryPropItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel labName;

    private RewardData rewardData;

    public void SetItemValue(object item)
    {
        rewardData = (RewardData)item;
        BackpackInfo info = ItemPool.GetBackPackInfo(rewardData.rewardId);
        icon.SetIcon(info);
        labName.text = info != null ? info.name : string.Empty;
    }

    public object GetItemValue()
    {
        return rewardData;
    }
}
