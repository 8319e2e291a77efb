/*
 * Fills one event row from a LimitActivityData: the text through contextItem, the rewards into a
 * fixed set of reward slots, and exactly one of the claimed, claim and not-claimable state
 * objects. The claim button only sends the claim request through LimitActivityAction. The row does
 * not change itself and shows a new state only when SetItemValue is called again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One goal row of a limited-time event: its text, its rewards and the claim button.
/// </summary>
public class LimitActivityItem : MonoBehaviour, IItemValue
{
    public ActivityContextItem contextItem;
    public List<RewardItem> rewardItemList = new List<RewardItem>();
    public GameObject claimBtn;
    public GameObject claimedObj;
    public GameObject unClaimObj;
    // Rows alternate between two backgrounds.
    public GameObject oddBg;

    private LimitActivityData data;

    void Start()
    {
        // The click is wired in Start, so it exists only once the component has started.
        UIEventListener.Get(claimBtn).onClick = go => OnClaim();
    }

    public void SetIndex(int index)
    {
        if (oddBg != null)
        {
            // Odd indexes show the alternate background: index 3 shows it, index 0 and 2 hide it.
            oddBg.SetActive(index % 2 == 1);
        }
    }

    public void SetItemValue(object item)
    {
        data = item as LimitActivityData;
        // Any value that is not a LimitActivityData leaves the row as it was and sets data to
        // null, which makes OnClaim do nothing.
        if (data == null)
        {
            return;
        }
        // The activity type is set before contextItem is filled, so it is in place when
        // contextItem reads the data.
        contextItem.activityType = (ActivityType)data.activityType;
        contextItem.SetItemValue(data);
        List<RewardData> rewards = data.GetRewardList();
        // Rewards beyond the number of slots are not shown. With 4 slots and 2 rewards, slots 0
        // and 1 are filled and slots 2 and 3 are hidden.
        for (int i = 0; i < rewardItemList.Count; i++)
        {
            bool show = i < rewards.Count;
            rewardItemList[i].gameObject.SetActive(show);
            if (show)
            {
                rewardItemList[i].SetItemValue(rewards[i]);
            }
        }
        // claimed == 1 shows the claimed mark, IsCanClaim shows the button, and claimed == 0
        // without IsCanClaim shows the not-claimable mark.
        claimedObj.SetActive(data.claimed == 1);
        claimBtn.SetActive(data.IsCanClaim);
        unClaimObj.SetActive(data.claimed == 0 && !data.IsCanClaim);
    }

    public object GetItemValue()
    {
        return data;
    }

    public void OnClaim()
    {
        // Checked again on click, so a row whose data is missing or not claimable sends nothing.
        if (data != null && data.IsCanClaim)
        {
            LimitActivityAction.GetInstance().ApplyClaimActivityReward(data.activityId);
        }
    }
}
