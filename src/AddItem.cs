using UnityEngine;

/// <summary>
/// One slot of the reward tip: the reward's icon, name and count; a null reward hides the slot.
/// </summary>
public class AddItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel nameLabel;
    public UILabel countLabel;

    public void SetData(RewardData data)
    {
        if (data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        icon.SetIcon(data.GetRewardInfo());
        nameLabel.text = data.GetRewardName();
        countLabel.text = "x" + Currency.ToChineseK(data.rewardCount);
    }
}
