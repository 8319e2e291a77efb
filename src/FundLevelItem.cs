/*
 * Displays the RewardDataGroup given through SetItemValue in exactly one of three states: claimed,
 * claim button, or not yet claimable. OnClaim sends a claim through FundAction only for a
 * claimable, unclaimed group that has fund data. The display changes only when new values are set.
 */
using UnityEngine;

/// <summary>
/// One level of a fund: the level it pays at, its diamonds and its claim state.
/// </summary>
public class FundLevelItem : MonoBehaviour, IItemValue
{
    public UILabel labLevel;
    public UILabel labDiamond;
    public GameObject claimBtn;
    public GameObject claimedObj;
    public GameObject disClaimObj;
    private RewardDataGroup group;

    void Awake()
    {
        UIEventListener.Get(claimBtn).onClick = go => OnClaim();
    }

    public void SetItemValue(object item)
    {
        group = item as RewardDataGroup;
        // A value that is not a RewardDataGroup clears the group, so clicks do nothing, but the
        // labels stay as they were.
        if (group == null)
        {
            return;
        }
        labLevel.text = "Lv." + group.level;
        labDiamond.text = group.money.ToString();
        claimedObj.SetActive(group.isGet);
        claimBtn.SetActive(!group.isGet && group.IsCanClaim);
        disClaimObj.SetActive(!group.isGet && !group.IsCanClaim);
    }

    public object GetItemValue()
    {
        return group;
    }

    public void OnClaim()
    {
        if (group != null && group.fundData != null && group.IsCanClaim && !group.isGet)
        {
            FundAction.GetInstance().ClaimFundLevel(group.fundData.activityType, group.id);
        }
    }
}
